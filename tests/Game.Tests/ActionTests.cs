/*
 * Drives a handshake reply through the client's ActionMgr and checks which path the action takes.
 * Reply builds a BaseDto whose recv half holds ret_val and handshake_data. Record hooks the
 * handshake and version events, the dto's net and ui callbacks and the manager's doProcessEnd into
 * one shared list, so the list's order shows the order of the calls. Each test runs inside a
 * ClientScope that is disposed at its end.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Xunit;

// A reply's way through the client's ActionMgr to its action (the handshake's), by ret_val, then the dto's callbacks.
public class ActionTests
{
    /// <summary>
    /// msg and cmd are set before GenJSONObject so that the JSON carries the same pair; the reply
    /// fields go in with AddRecv, the half that a server reply fills.
    /// </summary>
    private static BaseDto Reply(string retVal, Hashtable handShakeData)
    {
        BaseDto dto = new BaseDto();
        dto.msg = "handshake";
        dto.cmd = "1";
        dto.resposeJSON = CommonTool.GenJSONObject(dto.msg, dto.cmd);
        dto.resposeJSON.AddRecv("ret_val", retVal);
        dto.resposeJSON.AddRecv("handshake_data", handShakeData);
        return dto;
    }

    private static List<string> Record(ClientScope scope, BaseDto dto)
    {
        List<string> seen = new List<string>();
        // HAND_SHAKE_NATIVE and both version events are hooked as well, so a test would see one of
        // them firing in place of HAND_SHAKE.
        foreach (YxEventType evt in new[] { YxEventType.HAND_SHAKE, YxEventType.HAND_SHAKE_NATIVE, YxEventType.VER_UPDATE, YxEventType.VER_UPDATE_MUST })
        {
            // A separate copy for each pass, so each listener records its own event's name.
            YxEventType e = evt;
            scope.client.AddEventListener(e, p => seen.Add(e.ToString()));
        }
        dto.netResponseCallback = d => seen.Add("net");
        dto.uiCallback = d => seen.Add("ui");
        // doProcessEnd belongs to the manager rather than the dto, and both tests expect it to
        // come last.
        scope.client.actionMgr.doProcessEnd = d => seen.Add("end");
        return seen;
    }

    [Fact]
    public void SuccessGoesToDoSuccessThenTheCallbacks()
    {
        using (ClientScope scope = new ClientScope())
        {
            scope.cfg.strVer = "1.0.0";
            // ret_val "0" with a ver equal to cfg.strVer is the success case, so no version event
            // is expected, and res_upd_ver 4 must reach rootMgr.serverUpdResVer.
            BaseDto dto = Reply("0", new Hashtable { { "ver", "1.0.0" }, { "res_upd_ver", 4 } });
            List<string> seen = Record(scope, dto);

            scope.client.actionMgr.GetAction("handshake").DoProcess(dto);

            Assert.True(dto.IsSuccess);
            Assert.Equal(new[] { "HAND_SHAKE", "net", "ui", "end" }, seen);
            Assert.Equal(4, scope.client.rootMgr.serverUpdResVer);
        }
    }

    [Fact]
    public void FailGoesToDoFailAndTheCallbacksStillRun()
    {
        using (ClientScope scope = new ClientScope())
        {
            // ret_val "1" with no handshake_data; ret_type is given as the text "3" and must read
            // back as the int 3 in retType.
            BaseDto dto = Reply("1", null);
            dto.resposeJSON.AddRecv("ret_type", "3");
            List<string> seen = Record(scope, dto);

            scope.client.actionMgr.GetAction("handshake").DoProcess(dto);

            Assert.True(dto.IsFail);
            Assert.False(dto.IsNative);
            Assert.Equal(3, dto.retType);
            // On failure no event fires, yet net, ui and end keep their order.
            Assert.Equal(new[] { "net", "ui", "end" }, seen);
        }
    }

    [Fact]
    public void ActionMgrMakesOneActionPerMsg()
    {
        using (ClientScope scope = new ClientScope())
        {
            BaseAction action = scope.client.actionMgr.GetAction("handshake");

            Assert.Same(action, scope.client.actionMgr.GetAction("handshake"));
            Assert.Same(scope.client, action.client);
            // An unknown msg and a null msg both give null rather than an action.
            Assert.Null(scope.client.actionMgr.GetAction("no_such_msg"));
            Assert.Null(scope.client.actionMgr.GetAction(null));
        }
    }

    [Fact]
    public void ParseDtoCarriesTheReplyToTheActionsDto()
    {
        // PayAction reads its reply as a PayDto.
        BaseDto dto = Reply("0", null);
        dto.resposeJSON.AddRecv("order", "A1");
        dto.uiCallback = d => { };
        long id = dto.requestId;

        // ParseDto gives the subclass view of the same reply: the JSON object and the ui callback
        // are the same instances, and requestId and msg are carried over.
        PayDto pay = dto.ParseDto<PayDto>();

        Assert.Same(dto.resposeJSON, pay.resposeJSON);
        Assert.Equal(id, pay.requestId);
        Assert.Equal("handshake", pay.msg);
        Assert.Same(dto.uiCallback, pay.uiCallback);
        Assert.Equal("A1", pay.GetRecd<string>("order"));
        // A dto that is already of the asked type comes back as itself.
        Assert.Same(pay, pay.ParseDto<PayDto>());
    }
}
