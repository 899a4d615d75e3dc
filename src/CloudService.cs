using System;
using VoxelBusters.NativePlugins;
using Allanex.Service;

/// <summary>
/// Wraps the native key-value cloud store around one string value under a single fixed key.
/// </summary>
public class CloudService
{
    public bool IsInitProcess { get { return isInitProcess; } }
    public bool IsInitialize { get; private set; }
    private Action<bool> onInitFinished;
    private Action<bool> onSyncFinished = (bool suceess) => { };
    private Action<eCloudDataStoreValueChangeReason, string> onValueChangedConflict = (eCloudDataStoreValueChangeReason reason,string serverGetString) => { };
    private const string WBW_DATA_KEY = "com.m215.cle.worldbeastwar";
    private bool isInitProcess;


    /// <summary>
    /// version 개념이 빠진 예전버전. 그냥 데이터만 넣었음
    /// </summary>
    /// <param name="onInitFinished"></param>
    public void Initialize(Action<bool> onInitFinished = null)
    {
        // A second call while initialising, or after success, is dropped; its callback is never
        // invoked.
        if (isInitProcess)
            return;
        if (IsInitialize)
        {
            return;
        }
        isInitProcess = true;
        IsInitialize = false;
        this.onInitFinished = onInitFinished;
        // The initialise handler unsubscribes itself after the first result, so a failed init can
        // be retried by calling Initialize again.
        CloudServices.KeyValueStoreDidInitialiseEvent += onInitializeComplete;
        // The sync and change handlers are taken off first, so a retry after failure leaves each
        // on its event once.
        CloudServices.KeyValueStoreDidSynchroniseEvent -= onStoreDidSynchronise;
        CloudServices.KeyValueStoreDidSynchroniseEvent += onStoreDidSynchronise;
        CloudServices.KeyValueStoreDidChangeExternallyEvent -= onKeyValueStoreChanged;
        CloudServices.KeyValueStoreDidChangeExternallyEvent += onKeyValueStoreChanged;
        NPBinding.CloudServices.Initialise();
    }
    /// <summary>
    /// 클라우드 초기화 과정을 진행합니다.(CloudService 제작 이후 해당 함수로 돌아가는 자료를 사용하여 사용하여주세요)
    /// </summary>
    /// <param name="onInitFinished"></param>
    /// <param name="onSyncFinished"></param>
    /// <param name="onValueChangedConflict"></param>
    public void Initialize(Action<bool> onInitFinished, Action<bool> onSyncFinished, Action<eCloudDataStoreValueChangeReason, string> onValueChangedConflict)
    {
        // Callbacks are stored before Initialize so they are in place if the sync event arrives
        // early; they are set even if Initialize then returns early.
        this.onSyncFinished = onSyncFinished;
        this.onValueChangedConflict = onValueChangedConflict;
        Initialize(onInitFinished);
    }


    /// <summary>
    /// Clears the pending callback and the in-progress flag after reporting, so IsInitialize stays
    /// false after a failure and a new attempt is allowed.
    /// </summary>
    void onInitializeComplete(bool isSuccess)
    {
        if (isSuccess)
        {
            IsInitialize = true;
        }
        if (onInitFinished != null)
            onInitFinished(isSuccess);
        CloudServices.KeyValueStoreDidInitialiseEvent -= onInitializeComplete;
        isInitProcess = false;
        onInitFinished = null;
 
    }
    /// <summary>
    /// SetSynchroniseCallback함수
    /// 콜백설정 이거 하시면 됩니다.. dd
    /// </summary>
    /// <param name="onSyncFinished"></param>
    /// <param name="onValueChangedConflict"></param>
    public void SetSynchroniseCallback(Action<bool> onSyncFinished, Action<eCloudDataStoreValueChangeReason, string> onValueChangedConflict) {
        // Replacing these with null makes the sync handler throw, since onStoreDidSynchronise
        // calls onSyncFinished without a null check.
        this.onSyncFinished = onSyncFinished;
        this.onValueChangedConflict = onValueChangedConflict;

    }
    /// <summary>
    /// 서버와 수동으로 동기화 시도합니다.
    /// </summary>
    public void SynchroniseManually()
    {
        NPBinding.CloudServices.Synchronise();
    }
  
    /// <summary>
    /// 클라우드에 저장하기 위해 필요한 포맷으로 변경해 stirng형태로 데이터를 클라우드에서 송출시킵니다.
    /// </summary>
    public void SetDataToCloudServices(string data)
    {
        // Overwrites the single stored value; there is no merge with what is already in the cloud.
        NPBinding.CloudServices.SetString(WBW_DATA_KEY,data);
    }
    /// <summary>
    /// 클라우드에 저장되어있는 데이터를 읽어와 string값으로 반환합니다.
    /// </summary>
    /// <returns></returns>
    public string ReadDataFromCloudServices()
    {
        return NPBinding.CloudServices.GetString(WBW_DATA_KEY);
    }

    /// <summary>
    /// Only the first changed key is read, which matches this class keeping one key; every listed
    /// reason is passed to the same conflict callback.
    /// </summary>
    void onKeyValueStoreChanged(eCloudDataStoreValueChangeReason reason, string[] changedKeys)
    {
        if (changedKeys != null)
        {
            string str = NPBinding.CloudServices.GetString(changedKeys[0]);
            if (reason == eCloudDataStoreValueChangeReason.SERVER)
            {
                //이 경우가 서버로부터 데이터가 내려온 상황입니다.
                onValueChangedConflict(reason, str);
            }
            else if (reason == eCloudDataStoreValueChangeReason.INITIAL_SYNC)
            {
                onValueChangedConflict(reason, str);
            }
            else if (reason == eCloudDataStoreValueChangeReason.STORE_ACCOUNT)
            {
                onValueChangedConflict(reason, str);
            }
            else if (reason == eCloudDataStoreValueChangeReason.QUOTA_VIOLATION)
            {
                onValueChangedConflict(reason, str);
            }
        }

    }
    /// <summary>
    /// Passes the sync result straight on; onSyncFinished must be non-null here.
    /// </summary>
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
    /// <summary>
    /// 클라우드에서 데이터를 제거할 시 필요한 함수
    /// </summary>
    void RemoveDataKey()
    {
        NPBinding.CloudServices.RemoveKey(WBW_DATA_KEY);
    }

}
