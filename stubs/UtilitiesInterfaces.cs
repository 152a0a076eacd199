// Stands in for the maker's shared library, which can't be had: the members DynActsBLL calls.
using System;
using Shared.Common.Enums;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Looks at files.
    /// </summary>
    public interface IFileProvider
    {
        bool Exists(String path);
    }

    /// <summary>
    /// Tells about the running process's rights.
    /// </summary>
    public interface IUtilitiesHelper
    {
        bool CheckAdminAccessRight();
    }

    /// <summary>
    /// Runs a program as a scheduled task.
    /// </summary>
    public interface ITaskSchedulerHelper
    {
        void Run(String path, String taskNameSuffix, String arguments);
    }

    /// <summary>
    /// Starts programs directly.
    /// </summary>
    public interface IIOExtensions
    {
        void Execute(String fileName, String arguments, String workingDirectory, bool waitForExit, Int32? timeoutMilliseconds, bool createNoWindow);
    }

    /// <summary>
    /// Looks at running processes.
    /// </summary>
    public interface IProcessHelper
    {
        bool IsProcessRunning(String path);
    }

    /// <summary>
    /// Reports an offer's events.
    /// </summary>
    public interface IEventController
    {
        String GetOfferIdSuffix(String offerId);
        void OfferAutoLaunchComplete(String offerId, String path);
        void OfferAutoLaunchError(String offerId, String path, String message);
    }

    /// <summary>
    /// Gives the current time.
    /// </summary>
    public interface IDateTimeProvider
    {
        DateTime Now();
    }

    /// <summary>
    /// Pauses the current thread.
    /// </summary>
    public interface IThreadHelper
    {
        void Sleep(Int32 milliseconds);
    }

    /// <summary>
    /// Converts a time value in a unit to milliseconds.
    /// </summary>
    public interface IDateTimeConverter
    {
        Int64 ConvertToMilliseconds(Int64 value, DateTimeValueTypeEnum unit);
    }

    /// <summary>
    /// Converts text to enum values.
    /// </summary>
    public interface IEnumHelper
    {
        bool ConvertToEnum<T>(String value, T defaultValue, out T result) where T : struct, Enum;
    }
}
