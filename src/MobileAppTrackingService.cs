using UnityEngine;

#if UNITY_IOS
#endif


public class MobileAppTrackingService : MonoSingleton<MobileAppTrackingService> {

    public string advertiserID;
    public string conversionKey;

    void Start()
    {
        MATBinding.Init(advertiserID, conversionKey);
        MATBinding.MeasureSession();
    }
}
