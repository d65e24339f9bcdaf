/*
 * Test driver that sets up and shows an ADG banner on Start, sets up an ADG interstitial, and
 * shows the interstitial five seconds later from a coroutine.
 */
using UnityEngine;
using System.Collections;
using Tack;

namespace ObroLin
{
    public class ADTest : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            ADService.Instance.useBanner(ADService.TYPE.ADG);
            ADService.Instance.showBanner();

            ADService.Instance.useInterstitial(ADService.TYPE.ADG);
            StartCoroutine(interstitial());
        }

        IEnumerator interstitial()
        {
            yield return new WaitForSeconds(5);
            ADService.Instance.showInterstitial();
        }
    }
}
