// Stand-in for the EasyStorage library (save device on top of XNA Storage). There is one device, a folder on disk:
// $ZSURVIVALS_SAVE_DIR if set, else "ZSurvivals" under the user's local application data. Each container is a
// sub-folder and Save/Load run at once. There is no selector to cancel and no device to pull out, so the two events
// are never raised.
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace EasyStorage
{
    public enum Language { Spanish }

    public enum SaveDeviceEventResponse { Force }

    public delegate void FileAction(Stream stream);

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public static class EasyStorageSettings
    {
        // The stand-in shows no prompts, so there is no text to translate.
        public static void SetSupportedLanguages(params Language[] supportedLanguages) { }
    }

    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }
        bool FileExists(string containerName, string fileName);
        void Save(string containerName, string fileName, FileAction saveAction);
        void Load(string containerName, string fileName, FileAction loadAction);
    }

    public sealed class SharedSaveDevice : IGameComponent, IAsyncSaveDevice
    {
        public const string FolderVariable = "ZSURVIVALS_SAVE_DIR";

#pragma warning disable 67
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;
#pragma warning restore 67

        public bool IsReady { get; private set; }

        public void Initialize() { }

        // The only device is the save folder, so choosing it needs no prompt.
        public void PromptForDevice()
        {
            IsReady = true;
        }

        public bool FileExists(string containerName, string fileName)
        {
            return OpenContainer(containerName).FileExists(fileName);
        }

        // Creates or truncates the file; the action may close the stream itself.
        public void Save(string containerName, string fileName, FileAction saveAction)
        {
            using (Stream stream = OpenContainer(containerName).OpenFile(fileName, FileMode.Create))
                saveAction(stream);
        }

        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (Stream stream = OpenContainer(containerName).OpenFile(fileName, FileMode.Open))
                loadAction(stream);
        }

        // Read on every call so a test can point the device elsewhere at any time.
        static StorageContainer OpenContainer(string containerName)
        {
            string folder = Environment.GetEnvironmentVariable(FolderVariable);
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZSurvivals");
            return new StorageContainer(Path.Combine(folder, containerName));
        }
    }
}
