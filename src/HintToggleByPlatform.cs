using UnityEngine;

//Toggles the hint UI displayed on the main menu depending on the platform it is running on
public class HintToggleByPlatform : MonoBehaviour
{
    [SerializeField]
    private GameObject rootMobile;
    [SerializeField]
    private GameObject rootDesktop;

    private void Start()
    {
        //Toggle the hint depending on platform
        if (rootMobile != null)
        {
            rootMobile.gameObject.SetActive(false);
        }

        if (rootDesktop != null)
        {
            rootDesktop.gameObject.SetActive(true);
        }

	    #if UNITY_ANDROID || UNITY_IOS

        if (rootMobile != null)
        {
            rootMobile.gameObject.SetActive(true);
        }

        if (rootDesktop != null)
        {
            rootDesktop.gameObject.SetActive(false);
        }

	    #endif
    }

}
