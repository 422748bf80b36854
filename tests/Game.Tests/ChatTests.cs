using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// Chat, faces and voice in a park room, entered as the park lobby's list does (ParkLobbyUI.EnterPark),
// with another player in the room on the socket.
public class ChatTests
{
    private static UIInput Box(ChatUI chat)
    {
        return (UIInput)typeof(ChatUI).GetField("inpitBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chat);
    }

    // The park with another player whose pet is shown there.
    private static Social.Peer InPark(GameRun.Other other)
    {
        ParkLobbyUI.EnterPark(1);
        Assert.True(GameRun.Until(() => Park.ins != null && Park.ins.parkUi != null));
        Social.Peer peer = new Social.Peer(other, "1");
        peer.Send("park", "{\"msg\":\"park\",\"cmd\":\"4\",\"pets_id\":" + GameRun.server.data.AccountOf(other.userId).mainPetId + ",\"cloth\":\"\"}");
        Assert.True(GameRun.Until(() => Park.ins.userDogsDic.ContainsKey(other.userId.ToString())));
        return peer;
    }

    private static void LeavePark(Social.Peer peer)
    {
        peer.sfs.Disconnect();
        Social.GoHome();
        Assert.Null(Park.ins);
    }

    [Fact]
    public void ChatLineFromOneAccountIsShownOnTheOtherAndAnEmptyOneIsNotSent()
    {
        GameRun.Player();
        GameRun.Other dee = new GameRun.Other("Dee", 1);
        Social.Peer peer = InPark(dee);
        ChatUI chat = Park.ins.parkUi;

        peer.Send("chat", "{\"msg\":\"chat\",\"cmd\":\"1\",\"chat_content\":\"hi there\",\"user_id\":" + dee.userId + "}");
        Assert.True(GameRun.Until(() => chat.html.html.Contains("hi there")));
        Assert.Contains("Dee:", chat.html.html);
        // Its bubble over Dee's pet stays the time to read it, and goes after its fade.
        ChatContentCtrl bubble = null;
        Assert.True(GameRun.Until(() => (bubble = Park.ins.petsTrnsfrmRoot.GetComponentInChildren<ChatContentCtrl>()) != null));
        Assert.Equal("：hi there", bubble.chatText.text);
        Assert.Same(Park.ins.GetUserDogAi(dee.userId.ToString()).petModeCtrl.mTfHead, bubble.goFollow.GetComponent<UIFollowTarget>().tfTarget);
        float said = Time.time;
        Assert.True(GameRun.Until(() => Park.ins.petsTrnsfrmRoot.GetComponentInChildren<ChatContentCtrl>() == null));
        Assert.True(Time.time - said >= 10);

        int mark = GameRun.Log.Length;
        Box(chat).value = string.Empty;
        chat.SendMessage("OnClickSend");
        Box(chat).value = "hello Dee";
        chat.SendMessage("OnClickSend");
        JsonObject got = peer.Got("hello Dee");
        Assert.Equal(UserMgr.i.MyUserId, got["chat_data"]["user_id"].GetValue<int>());
        Assert.True(GameRun.Until(() => chat.html.html.Contains("hello Dee")));
        Assert.Single(GameRun.Log.Substring(mark).Split('\n').Where(l => l.Contains("[ChatAction.ParseChat]")));

        // Faces: the face button opens the window of the faces' rows; a face clicked reaches Dee
        // and closes the window, and shows over the player's pet until its fade ends.
        GameObject window = ShopTests.Part<Transform>(chat, "faceWindow").gameObject;
        Assert.False(window.activeSelf);
        foreach (int face in new[] { 1, 2 })
        {
            PlayerSteps.Click(chat, "OnClickFace");
            Assert.True(window.activeSelf);
            FaceItemAttr row = window.GetComponentsInChildren<FaceItemAttr>()[face - 1];
            Assert.Equal("face_" + face, row.GetComponent<UISprite>().spriteName);
            UICamera.Notify(row.gameObject, "OnClick", null);
            GameRun.Frames(2);
            Assert.False(window.activeSelf);
            JsonObject used = peer.Got("\"face_id\":" + face);
            Assert.Equal(UserMgr.i.MyUserId, used["chat_data"]["user_id"].GetValue<int>());
            FaceControl shown = null;
            Assert.True(GameRun.Until(() => (shown = Park.ins.petsTrnsfrmRoot.GetComponentInChildren<FaceControl>()) != null));
            Assert.Equal(FacePrototypeTable.i.GetPrototype(face).iconName, shown.mSprite.spriteName);
            Assert.Same(Park.ins.GetUserDogAi(UserMgr.i.strMyUserId).petModeCtrl.mTfHead, shown.goFollow.GetComponent<UIFollowTarget>().tfTarget);
            Assert.True(GameRun.Until(() => Park.ins.petsTrnsfrmRoot.GetComponentInChildren<FaceControl>() == null));
        }
        LeavePark(peer);
    }

    [Fact]
    public void VoiceMessageSentIsPlayedOnTheOtherAccount()
    {
        GameRun.Player();
        GameRun.Other eli = new GameRun.Other("Eli", 1);
        Social.Peer peer = InPark(eli);
        ChatUI chat = Park.ins.parkUi;

        // The other player sends a recording as ChatLogic does: the Speex data uploaded, then chat
        // cmd 3 naming the file.
        float[] samples = Enumerable.Range(0, 640 * 3).Select(n => Mathf.Sin(n / 10f) * 0.5f).ToArray();
        int length;
        byte[] speex = GameUtils.SpeexCompress(samples, 3, out length);
        string file = "record/" + eli.userId + "/record_0";
        Assert.Equal("0", eli.Send("file", "1", "\"user_id\":" + eli.userId + ",\"file_path\":\"" + file + "\",\"file_data\":\"" + Convert.ToBase64String(speex) + "\"")["ret_val"].ToString());
        peer.Send("chat", "{\"msg\":\"chat\",\"cmd\":\"3\",\"user_id\":" + eli.userId + ",\"record_id\":0,\"record_data_len\":" + samples.Length
            + ",\"record_send_count\":1,\"record_data_idx\":0,\"record_clip_duration\":1.2,\"record_cnt\":3,\"record_data_length\":" + length + ",\"record_file\":\"" + file + "\"}");
        Assert.True(GameRun.Until(() => chat.html.html.Contains("ParkUIAtlas/voice")));

        // The voice link in the chat log, as LableCharacterSelecter passes its text: the clip goes
        // to the voice player (the engine stand-in plays nothing).
        chat.OnClickVoiceSymble("1");
        AudioSource played = AudioFactory.i.GetComponents<AudioSource>().FirstOrDefault(s => s.clip != null && s.clip.length > 0);
        Assert.NotNull(played);
        float[] back = new float[samples.Length];
        played.clip.GetData(back, 0);
        Assert.InRange(back[100] - samples[100], -0.01f, 0.01f);

        // A recording of the player's own (the microphone's silence) goes up the same way and
        // reaches the other account.
        chat.recorder.OnEnterRecord();
        GameRun.Frames(20);
        chat.recorder.OnExitRecord();
        JsonObject got = peer.Got("record/" + UserMgr.i.MyUserId + "/");
        Assert.NotNull(got);
        Assert.Equal(UserMgr.i.MyUserId, got["chat_data"]["user_id"].GetValue<int>());
        Assert.True(got["chat_data"]["record_cnt"].GetValue<int>() > 0);

        LeavePark(peer);
    }
}
