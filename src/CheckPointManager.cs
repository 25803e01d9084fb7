using UnityEngine;

/// <summary>
/// Keeps the latest checkpoint the bike passed and brings the bike back to it.
/// </summary>
public class CheckPointManager : MonoBehaviour
{
    public static CheckPointManager _instance;

    CheckPointPair latestCheckPoint;

    void Awake()
    {
        _instance = this;
    }

    public void setLatestCheckPoint(CheckPointPair checkPointPair)
    {
        latestCheckPoint = checkPointPair;
    }

    /// <summary>
    /// Closes the level-fail dialog, brings the controls back and resets the bike to the latest
    /// checkpoint's respawn point, or to the level's spawn point before any checkpoint.
    /// </summary>
    public void respawnToLatestCheckpoint()
    {
        GPUIController._instance.levelFailDialog.SetActive(false);
        if (VehicleManagerController._bike)
        {
            GPUIController._instance.gameControls.SetActive(true);
        }
        else
        {
            GPUIController._instance.gameControlsSqaudBike.SetActive(true);
        }

        PlayerScript._instane.gameObject.SetActive(true);
        if (latestCheckPoint != null)
        {
            PlayerScript._instane.resetBikeForSpawning(latestCheckPoint.respawnPoint);
        }
        else
        {
            PlayerScript._instane.resetBikeForSpawning(RespawnHandler.currentSpawnPoint.gameObject);
        }
    }
}
