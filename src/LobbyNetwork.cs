/*
 * Connects to Photon on Start and joins the default lobby once the master server answers. On each
 * room list update it joins the first visible room with a free slot, or creates a room for up to
 * four players when there is none. Room creation reports back through OnCreatedRoom or
 * OnPhotonCreateRoomFailed.
 */
using UnityEngine;
using ExitGames.Client.Photon;
public class LobbyNetwork : MonoBehaviour
{
	void Start ()
    {
        // The version string "1" groups this client with others that connect under the same
        // version.
        PhotonNetwork.ConnectUsingSettings("1");
	}

    private void OnConnectedToMaster()
    {
        Debug.LogError("OnConnectedToMaster");
        // Needs PlayerNetwork.Instance to be set, so a PlayerNetwork must exist in a loaded scene.
        PhotonNetwork.playerName = PlayerNetwork.Instance.PlayerName;
        PhotonNetwork.JoinLobby(TypedLobby.Default);
    }

    private void OnJoinedLobby()
    {
        Debug.Log("OnJoinedLobby");
    }

    void OnReceivedRoomListUpdate()
    {
        Debug.Log("OnJoinedLobby");
        RoomInfo[] rooms = PhotonNetwork.GetRoomList();
        if (rooms.Length > 0)
        {
            bool created = true;
            foreach (RoomInfo room in rooms)
            {
                // The first listed room that is visible and below MaxPlayers is joined; for
                // example, a room with 3 of 4 players qualifies and one with 4 of 4 does not.
                if(room.IsVisible && room.PlayerCount < room.MaxPlayers)
                {
                    created = false;
                    PhotonNetwork.JoinRoom(room.Name);
                    break;
                }
            }
            if(created)
            {
                OnClick_CreateRoom();
            }
           
        }
        else
        {
            OnClick_CreateRoom();
        }
    }

    void RoomReceived(RoomInfo room)
    {
        if(room.PlayerCount < room.MaxPlayers)
        {
        }
    }

    void RemoveOldRooms()
    {
    }


    public void OnClick_CreateRoom()
    {
        RoomOptions roomOption = new RoomOptions();
        roomOption.IsVisible = true;
        roomOption.IsOpen = true;
        roomOption.MaxPlayers = 4;
       
        // The room is named after Constants.PLAYER_NAME with 's appended.
        if (PhotonNetwork.CreateRoom(Constants.PLAYER_NAME + "'s", roomOption, TypedLobby.Default))
        {
            Debug.Log("Create room succesfully");
        }
        else
        {
            Debug.Log("CreateRoom failed to send");
        }
    }

    void OnPhotonCreateRoomFailed(object[] codeAndMessage)
    {
        Debug.Log("Create room failed" + codeAndMessage[1]);
    }

    void OnCreatedRoom()
    {
        Debug.Log("Room created succesfully");
    }
}
