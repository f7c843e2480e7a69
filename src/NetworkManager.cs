/// <summary>
/// Who this peer is in the Photon room.
/// </summary>
public static class NetworkManager
{
	public static bool IsServer()
	{
		return PhotonNetwork.isMasterClient;
	}

	public static bool IsMultiplayerGame()
	{
		return !PhotonNetwork.offlineMode;
	}
}
