/*
 * Creates a visible, open Photon room for up to four players, named after the text in the assigned
 * UI Text, when the button handler runs, and logs how the request turned out.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
public class CreateRoom : MonoBehaviour
{
    [SerializeField]
    private Text _roomName;

    private Text RoomName
    {
        get { return _roomName; }
    }

    public void OnClick_CreateRoom()
    {
        RoomOptions roomOption = new RoomOptions();
        roomOption.isVisible = true;
        roomOption.isOpen = true;
        roomOption.MaxPlayers = 4;

        // A true result only means the request was sent; the real outcome arrives later in
        // OnCreatedRoom or OnPhotonCreateRoomFailed.
        if (PhotonNetwork.CreateRoom(RoomName.text, roomOption, TypedLobby.Default))
        {
            Debug.Log("Create room succesfully");
        }
        else
        {
            Debug.Log("CreateRoom failed to send");
        }
    }

    private void OnPhotonCreateRoomFailed(object[] codeAndMessage)
    {
        Debug.Log("Create room failed" + codeAndMessage[1]);
    }

    private void OnCreatedRoom()
    {
        Debug.Log("Room created succesfully");
    }
}
