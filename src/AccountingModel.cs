/*
 * Keeps a persistent hide-ads flag through SaveWrapper, which defaults to false. setIsHideAds can
 * only write true, and it then posts onChangeAccountingModel to NotificationCenter.
 */
using UnityEngine;

public class AccountingModel : MonoBehaviour
{

    public bool isHideAds()
    {
        return SaveWrapper.getBool(KeyDefine.ACCOUNTING_HIDE_AD, false);
    }

    public void setIsHideAds()
    {
        SaveWrapper.setBool(KeyDefine.ACCOUNTING_HIDE_AD, true);
        _notify();
    }

    void _notify()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "onChangeAccountingModel");
    }


}
