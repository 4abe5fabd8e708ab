// Stand-in for the maker's save framework (BI.Save): save data that merges, a player-save base keeping
// a cloud copy and a local copy, and two save services, each a JSON file in
// Application.persistentDataPath: the device's local save, and a stand-in for the cloud store.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Events;

namespace BI.Save
{
    public class BasePlayerSave<TCloud, TLocal> : MonoBehaviour
        where TCloud : BaseSaveData, new()
        where TLocal : BaseSaveData, new()
    {
        protected TCloud cloudSaveData;
        protected TLocal localSaveData;
        // Set when cloud data has arrived; the subclass compares progress on the next OnChange and clears it.
        protected bool isLocalUpdateFromCloudRequired;
        protected UnityAction OnChange;

        private ISaveService cloudSaveService;
        private ISaveService localSaveService;

        protected void SyncLocal()
        {
            localSaveService.Save(localSaveData);
            OnChange?.Invoke();
        }

        protected void SyncCloud()
        {
            cloudSaveService.Save(cloudSaveData);
            OnChange?.Invoke();
        }

        // Each copy starts from fresh data and merges the stored one in (or a fresh one when nothing is
        // stored, which is how a first run gets its starting values from Merge).
        public void Initialize(ISaveService cloudSaveService, ISaveService localSaveService)
        {
            this.cloudSaveService = cloudSaveService;
            this.localSaveService = localSaveService;

            localSaveData = new TLocal();
            localSaveData.Merge(localSaveService.Load<TLocal>() ?? new TLocal());

            TCloud storedCloud = cloudSaveService.Load<TCloud>();
            cloudSaveData = new TCloud();
            cloudSaveData.Merge(storedCloud ?? new TCloud());
            isLocalUpdateFromCloudRequired = storedCloud != null;

            OnChange?.Invoke();
        }
    }

    public interface ISaveService
    {
        // null when nothing is stored.
        T Load<T>() where T : class;
        void Save<T>(T data);
    }

    // Save data is written as JSON of its public fields.
    public class JsonFileSaveService : ISaveService
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        private readonly string fileName;

        public JsonFileSaveService(string fileName)
        {
            this.fileName = fileName;
        }

        private string path => Path.Combine(Application.persistentDataPath, fileName);

        public T Load<T>() where T : class
        {
            if (!File.Exists(path))
            {
                return null;
            }
            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), options);
        }

        public void Save<T>(T data)
        {
            File.WriteAllText(path, JsonSerializer.Serialize(data, options));
        }
    }

    public class LocalSaveService : JsonFileSaveService
    {
        public LocalSaveService() : base("localSave.json") { }
    }

    // Stand-in for the cloud store (Play Games saved games / iCloud): a second file on the device.
    public class CloudSaveService : JsonFileSaveService
    {
        public CloudSaveService() : base("cloudSave.json") { }
    }

    [Serializable]
    public abstract class BaseSaveData
    {
        public abstract void Merge(BI.Save.BaseSaveData data);
    }
}
