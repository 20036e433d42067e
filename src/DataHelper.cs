using UnityEngine;
using UnityEngine.SocialPlatforms;

public class DataHelper : MonoBehaviour
{

    //STATIC
    public static DataHelper Instance { get; set; }

    //PROPERTIES
    public bool IsConnectedToGoogleServices { get; set; }

    private void Awake()
    {
        DataHelper.Instance = this;        // for google login
        GooglePlayGames.PlayGamesPlatform.Activate();
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Conects to google play services.
    /// </summary>
    /// <returns><c>true</c>, if to google play services was connected, <c>false</c> otherwise.</returns>
    public bool ConnectToGooglePlayServices()
    {
        if (!IsConnectedToGoogleServices)
        {
            // authenticate user:                                           
            Social.localUser.Authenticate((bool success) =>                                               // to delete player progress for the application -> go to google settings -> delete the application
            {
                IsConnectedToGoogleServices = success;
            });
        }
        return IsConnectedToGoogleServices;
    }
}
