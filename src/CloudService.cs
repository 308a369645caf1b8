/*
 * Keeps game data as one string under a fixed key in the platform cloud key-value store.
 * Initialize subscribes to the init, sync and external-change events and then calls Initialise.
 * The init handler marks success, calls the caller's callback once, drops its own subscription and
 * clears the in-progress flag. Sync results and external changes go to callbacks that start as
 * no-ops, and the three-argument Initialize or SetSynchroniseCallback can replace them. Reads and
 * writes go straight to the store.
 */
using System;
using VoxelBusters.NativePlugins;

public class CloudService
{
    private System.Action<bool> onInitFinished;

    private bool isInitProcess = false;
    /// <summary>
    /// 초기화중인지
    /// </summary>
    public bool IsInitProcess
    {
        get { return isInitProcess; }
    }

    private const string WBW_DATA_KEY = "com.fenvolia.cle.worldbeastwar";

    /// <summary>
    /// 초기화 되었는지
    /// </summary>
    public bool IsInitialize
    {
        get;
        private set;
    }
    /// <summary>
    /// These callbacks are called without a null check, so any replacement passed in must be
    /// non-null.
    /// </summary>
    private System.Action<bool> onSyncFinished = (bool suceess) => { };
    private System.Action<eCloudDataStoreValueChangeReason,
        string> onValueChangedConflict = (eCloudDataStoreValueChangeReason reason, string serverGetString) => { };

    public void Initialize(Action<bool> onInitFinished = null)
    {
        // A repeat call while init is pending, or after it has succeeded, returns at once, and its
        // onInitFinished is never called. After a failed init, both flags are false, so Initialize
        // can run again.
        if (isInitProcess)
            return;

        if (IsInitialize)
            return;

        isInitProcess = true;
        IsInitialize = false;

        this.onInitFinished = onInitFinished;
        CloudServices.KeyValueStoreDidInitialiseEvent += onInitializeComplete;
        CloudServices.KeyValueStoreDidSynchroniseEvent += onStoreDidSynchronise;
        CloudServices.KeyValueStoreDidChangeExternallyEvent += onKeyValueStoreChanged;

        NPBinding.CloudServices.Initialise();
    }

    public void Initialize(Action<bool> onInitFinished,
        Action<bool> onSyncFinished,
        Action<eCloudDataStoreValueChangeReason, string> onValueChangedConflict)
    {
        // The callbacks are replaced before the overload's guards run, so they take effect even
        // when initialization is skipped.
        this.onSyncFinished = onSyncFinished;
        this.onValueChangedConflict = onValueChangedConflict;

        Initialize(onInitFinished);
    }
    private void onInitializeComplete(bool isSuccess)
    {
        if (isSuccess)
            IsInitialize = true;

        if (onInitFinished != null)
            onInitFinished(isSuccess);

        // Only the init subscription is removed here; the sync and change handlers stay attached.
        CloudServices.KeyValueStoreDidInitialiseEvent -= onInitializeComplete;

        isInitProcess = false;
        // Clearing the callback ensures it runs at most once per Initialize call.
        onInitFinished = null;
    }

    public void SetSynchroniseCallback(Action<bool> onSyncFinished, Action<eCloudDataStoreValueChangeReason, string> onValueChangedConflict)
    {
        this.onSyncFinished = onSyncFinished;
        this.onValueChangedConflict = onValueChangedConflict;
    }

    /// <summary>
    /// 수동으로 동기화를 요청하는 경우 사용
    /// </summary>
    public void SynchroniseManually()
    {
        //스토어 동기화
        NPBinding.CloudServices.Synchronise();
    }

    /// <summary>
    /// CloudServices의 지정된 키에 데이터 쓰기
    /// </summary>
    /// <param name="data"></param>
    public void SetDataToCloudServices(string data)
    {
        NPBinding.CloudServices.SetString(WBW_DATA_KEY, data);
    }

    /// <summary>
    /// CloudServices의 Json 읽어오기
    /// </summary>
    /// <returns></returns>
    public string ReadDataFromCloudServices()
    {
        string getString = NPBinding.CloudServices.GetString(WBW_DATA_KEY);
        return getString;
    }

    void onKeyValueStoreChanged(eCloudDataStoreValueChangeReason reason, string[] changedKeys)
    {
        if (changedKeys != null)
        {
            // Only the first changed key is read, and its value is passed on whatever key it is.
            string getString = NPBinding.CloudServices.GetString(changedKeys[0]);

            // Each of the four listed reasons goes to the same callback, with the reason passed
            // along. Any other reason is ignored.
            if (reason == eCloudDataStoreValueChangeReason.SERVER_CHANGE)
            {
                onValueChangedConflict(reason, getString);
            }
            else if (reason == eCloudDataStoreValueChangeReason.INITIAL_SYNC_CHANGE)
            {
                onValueChangedConflict(reason, getString);
            }
            else if (reason == eCloudDataStoreValueChangeReason.ACCOUNT_CHANGE)
            {
                onValueChangedConflict(reason, getString);
            }
            else if (reason == eCloudDataStoreValueChangeReason.QUOTA_VIOLATION_CHANGE)
            {
                onValueChangedConflict(reason, getString);
            }
        }
    }

    void onStoreDidSynchronise(bool isSuccess)
    {
        if (isSuccess)
        {
            onSyncFinished(true);
        }
        else
        {
            onSyncFinished(false);
        }
    }

    private void RemoveDataKey()
    {
        NPBinding.CloudServices.RemoveKey(WBW_DATA_KEY);
    }
}
