using UnityEngine;

public class GlobalControl : MonoBehaviour
{
    private void Update()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Menu))
        {
            EventSystemManager.I.Send<ClickMenuFormDevice>();
        }

        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Home))
        {
            EventSystemManager.I.Send<ApplicationBackGroundEvent>();
        }
        
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameState.IsGaming)
            {
                EventSystemManager.I.Send<ClickBackFromDevice>();
                return;
            }
            Debug.Log("game start quit");
            EventSystemManager.I.Send<ApplicationQuitEvent>();
            Application.Quit();
        }
#endif
    }
}
