using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Event;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Net
{
    /// <summary>
    /// The client's event listeners (one per YxEventType), the dtos that wait for a reply (by
    /// request id), and the calls queued for the main thread. The dto table and the queue may be
    /// used from a net thread.
    /// </summary>
    public class EventManager
    {
        private YxClient client;

        private Dictionary<YxEventType, CallFunc> listenerDict = new Dictionary<YxEventType, CallFunc>();

        private Dictionary<long, BaseDto> dtoDict = new Dictionary<long, BaseDto>();

        private Queue<MainThreadEvent> mainEvents = new Queue<MainThreadEvent>();

        public EventManager(YxClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Sets the listener of an event type, replacing the one before.
        /// </summary>
        public void AddEventListener(YxEventType eventType, CallFunc callFunc)
        {
            listenerDict[eventType] = callFunc;
        }

        public void RemoveEventListener(YxEventType eventType)
        {
            listenerDict.Remove(eventType);
        }

        public CallFunc GetEventListener(YxEventType eventType)
        {
            CallFunc call;
            listenerDict.TryGetValue(eventType, out call);
            return call;
        }

        /// <summary>
        /// Calls the listener at once, on the calling thread.
        /// </summary>
        public void DispatchEvent(YxEventType eventType, object param)
        {
            CallFunc call = GetEventListener(eventType);
            if (call == null)
            {
                DebugTool.LogWarning("[EventManager.DispatchEvent] no listener : ", eventType);
                return;
            }
            call(param);
        }

        /// <summary>
        /// Keeps the dto under its request id until its reply comes.
        /// </summary>
        public void AddEventListener(BaseDto dto)
        {
            lock (dtoDict)
            {
                dtoDict[dto.requestId] = dto;
            }
        }

        public void RemoveEventListener(BaseDto dto)
        {
            if (dto == null)
            {
                return;
            }
            lock (dtoDict)
            {
                dtoDict.Remove(dto.requestId);
            }
        }

        /// <summary>
        /// The dto waiting under this request id; null when none waits.
        /// </summary>
        public BaseDto GetDto(long requestId)
        {
            lock (dtoDict)
            {
                BaseDto dto;
                dtoDict.TryGetValue(requestId, out dto);
                return dto;
            }
        }

        public void DispatchToMainThread(CallFunc call, object param)
        {
            MainThreadEvent evt = new MainThreadEvent();
            evt.param = param;
            evt.callFuncEvents += call;
            Enqueue(evt);
        }

        public void DispatchToMainThread(VoidIntDelegate call, int val)
        {
            MainThreadEvent evt = new MainThreadEvent();
            evt.intParam = val;
            evt.callVoidIntFuncEvents += call;
            Enqueue(evt);
        }

        public void DispatchToMainThread(ParamDtoDelegate call, BaseDto dto)
        {
            MainThreadEvent evt = new MainThreadEvent();
            evt.dto = dto;
            evt.dtoCallFuncEvents += call;
            Enqueue(evt);
        }

        private void Enqueue(MainThreadEvent evt)
        {
            lock (mainEvents)
            {
                mainEvents.Enqueue(evt);
            }
        }

        /// <summary>
        /// Runs the queued calls, in order, on the main thread (YxClient.FixedUpdate). Calls queued
        /// while these run wait for the next time. A call that throws is logged and the rest run.
        /// </summary>
        public void ExecuteMainEvents()
        {
            MainThreadEvent[] events;
            lock (mainEvents)
            {
                if (mainEvents.Count == 0)
                {
                    return;
                }
                events = mainEvents.ToArray();
                mainEvents.Clear();
            }
            foreach (MainThreadEvent evt in events)
            {
                try
                {
                    evt.Execute();
                }
                catch (Exception e)
                {
                    DebugTool.LogError("[EventManager.ExecuteMainEvents] ", e);
                }
            }
        }
    }
}
