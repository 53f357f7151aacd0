/*
 * Keeps one player's match data on a Unity component, with ApplyPhotonPlayer attaching the network
 * player and its nickname.
 */
using UnityEngine;


[System.Serializable]
public class Player : MonoBehaviour {

	public Soldier[] soldiers;
	public MyState myState;

	public PhotonPlayer photonPlayer
	{
		get;
		private set;
	}
	public int UserID
	{
		get;
		set;
	}
	public int posInTroop
	{
		get;
		set;
	}
	
	public int posOnGround
	{
		get;
		set;
	}
	public Turn turnColor
	{
		get;
		set;
	}
	public int DeckId
	{
		get;
		set;
	}

	public bool IsAI
	{
		get;
		set;
	}

	public int FirstTimeCounter
	{
		get;
		set;
	}

	public bool EnteredGame
	{
		get;
		set;
	}
	public string PlayerName
	{
		get;
		set;
	}

	/// <summary>
	/// photonPlayer has a private setter, so this is the only shown way to set it; later nickname
	/// changes don't update PlayerName.
	/// </summary>
	public void ApplyPhotonPlayer(PhotonPlayer tPhotonPlayer)
	{
		photonPlayer = tPhotonPlayer;
		PlayerName = tPhotonPlayer.NickName;
	}

	void Update ()
	{
		
	}

	void Initialize(){
		
	}
}
