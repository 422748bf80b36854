/*
 * Runs a step-by-step user guide in which guide definitions, parsed from XML into guideStepDict
 * (guide id → step number → step data), drive a UserGuideUI overlay. DoUserGuide starts a guide at
 * step 1. DoNextStep advances guideRecord's step, ends the guide when the next step is missing,
 * and handles special cases for guides 5 and 6 such as a camera move and opening or closing the
 * shop. DoGuide records the position and pushes the step's collider, arrow and notice settings to
 * the overlay. A skip flag kept in TaskMgr's task record blocks both starting and advancing, and a
 * guide id of 0 means no guide is running.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using Com.Zalsafen.Common.Factory;
using System.Xml;
using System.Security.Policy;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Manager
{
    public class UserGuideMgr
    {
        /// <summary>
        /// Lazily created by i; GC sets it back to null so the next access to i builds a fresh
        /// manager.
        /// </summary>
        private static UserGuideMgr ins;
        /// <summary>
        /// A guide node with id 6 holding a child with step 1 ends up at guideStepDict[6][1]; the
        /// xml setter rebuilds the whole table.
        /// </summary>
        public Dictionary<int, Dictionary<int, GuideStepData>> guideStepDict;

        public GuideRecord guideRecord;
        public Dictionary<int, int> needGuideIdDict;
        public CallFunc confirmCbk;
        public int nPreGuideId;

        /// <summary>
        /// Guide ids (guideRecord.nCurrentGuideID) of the item guides that go through the menu into
        /// the feed bag and end when the item is used.
        /// </summary>
        public static class eUserGuidType
        {
            public const int BUY_COMFETTI = 3;
            public const int GIFT = 4;
            public const int BALLOON = 5;
        }

        /// <summary>
        /// Starts with an empty step table, so every guide call returns early until the xml setter
        /// has run.
        /// </summary>
        public UserGuideMgr()
        {
            guideStepDict = new Dictionary<int, Dictionary<int, GuideStepData>>();
            guideRecord = new GuideRecord();
            needGuideIdDict = new Dictionary<int, int>();
        }

        /// <summary>
        /// Any assignment, true or false, sets the task record's skipGuide to 1 and clears the
        /// current guide id and step; the getter reads that same flag, so the skip state lives in
        /// TaskMgr, not here.
        /// </summary>
        public bool bIsSkip
        {
            set
            {
                TaskMgr.i.taskRecord.skipGuide = 1;
                guideRecord.nCurrentGuideID = 0;
                guideRecord.nCurrentGuideStep = 0;
            }
            get
            {
                return TaskMgr.i.taskRecord.skipGuide == 1;
            }
        }

        /// <summary>
        /// True only when the task record lists no completed tasks and the guide has not been
        /// skipped.
        /// </summary>
        public bool bIsFirstEnter
        {
            get
            {
                if (TaskMgr.i.taskRecord.completeDict.Count > 0 || bIsSkip)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// When true, RegisteGuideID leaves guideRecord unchanged.
        /// </summary>
        public bool IsTest;
        public static UserGuideMgr i
        {
            get
            {
                if (ins == null)
                {
                    ins = new UserGuideMgr();
                }
                return ins;
            }
        }

        /// <summary>
        /// Guide 2 counts here; DoGuide checks this after recording each step.
        /// </summary>
        public bool IsNowInTouchGuide
        {
            get
            {
                if (!bIsSkip 
                    && guideRecord.nCurrentGuideID == 2)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// After this the old object's guideStepDict and guideRecord are null, so only a manager
        /// obtained again through i is usable.
        /// </summary>
        public void GC()
        {
            // Cleared before being dropped, so any other holder of this same dictionary also sees
            // it empty.
            guideStepDict.Clear();
            guideStepDict = null;
            needGuideIdDict.Clear();
            guideRecord = null;
            ins = null;
        }

        public void PopFirstEnterNotice()
        {
        }
        /// <summary>
        /// Selects a guide with step 0 and shows nothing, so the next DoNextStep computes 0 + 1 and
        /// shows step 1. Registering the guide that is already current keeps its step.
        /// </summary>
        public void RegisteGuideID(int nGuideId)
        {
            if (IsTest)
            {
                return;
            }
            if (guideRecord.nCurrentGuideID == nGuideId)
            {
                return;
            }

            guideRecord.nCurrentGuideID = nGuideId;
            guideRecord.nCurrentGuideStep = 0;
        }

        /// <summary>
        /// Skipped state and ids without parsed steps return before anything changes. If the guide
        /// exists but has no step 1, the overlay may still be opened while DoGuide leaves the
        /// record as it was.
        /// </summary>
        public void DoUserGuide(int GuideId)
        {
            if (bIsSkip)
            {
                return;
            }
            int nStep = 1;
            int nGuideId = GuideId;
            if (!guideStepDict.ContainsKey(nGuideId))
            {
                return;
            }
            var ui = UIParent.GetUI<UserGuideUI>();
            if (null == ui)
            {
                // Opened before DoGuide, because DoGuide configures the overlay through
                // UserGuideUI.i.
                UserGuideUI.OpenUI(E_GUIDE_UI_TYPE.E_GUIDE);
            }
            
            
            DoGuide(nGuideId, nStep);
        }

        /// <summary>
        /// Any non-zero guide id counts as running unless skipped; EndGuide and the bIsSkip setter
        /// both reset the id to 0.
        /// </summary>
        public bool IsGuideGoing
        {
            get
            {
                if (!bIsSkip && guideRecord.nCurrentGuideID != 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// True while guide 6 is the current guide and it is not skipped.
        /// </summary>
        public bool IsDoingBath()
        {
            if (guideRecord.nCurrentGuideID == 6
                && IsGuideGoing)
            {
                return true;

            }

            return false;
        }

        /// <summary>
        /// Hides the overlay but leaves guideRecord as it is, so a later DoNextStep continues from
        /// the recorded step.
        /// </summary>
        public void CloseGuideUI()
        {
            var ui = UIParent.GetUI<UserGuideUI>();
            if (null != ui)
            {
                ui.CloseUI();
            }
        }

        /// <summary>
        /// Returns early when skipped or when no guide is current; otherwise it moves one step
        /// forward and shows it, or ends the guide.
        /// </summary>
        public void DoNextStep()
        {
            if (bIsSkip)
            {
                return;
            }
            if (guideRecord.nCurrentGuideID == 0)
            {
                return;
            }

            // Stored before any lookup, so the counter still grows even when the method returns
            // early below.
            int nStep = guideRecord.nCurrentGuideStep + 1;
            guideRecord.nCurrentGuideStep = nStep;
            int nGuideId = guideRecord.nCurrentGuideID;
            if (!guideStepDict.ContainsKey(nGuideId))
            {
                return;
            }

            // A missing next step ends the guide: with steps 1–4 parsed, advancing from 4 to 5
            // lands here and EndGuide resets the record to 0/0.
            if (!guideStepDict[nGuideId].ContainsKey(nStep))
            {
                EndGuide(nGuideId);
                return;
            }
          
			// This step only hides the overlay. The record already holds step 6, its data is never
			// shown, and the next call moves on to step 7.
			if(nGuideId == 5 && nStep == 6)
			{
				CloseGuideUI();
                return;
			}

            // Step 1 arrives here only after RegisteGuideID(6) has left the step at 0; the house
            // camera's MoveX2(500) is called before that step is shown.
            if (nGuideId == 6 && nStep == 1)
            {
                House.i.ActCamera.GetComponent<HouseCamera>().MoveX2(500);
            }

            // The shop is opened before the overlay shows step 7; step 8 closes it again below.
            if(nGuideId == 6 && nStep == 7)
            {
                ShopUI.OpenUI(0, 1, 1);
            }

            // Like guide 5 step 6, this hides the overlay and stops, leaving the record at step 9.
            if (nGuideId == 6 && nStep == 9)
            {
                CloseGuideUI();
                return;
            }

            // Reopens the overlay if it has been closed, for example by one of the hide-only steps
            // above, since DoGuide writes to UserGuideUI.i.
            var ui = UIParent.GetUI<UserGuideUI>();
            if (null == ui)
            {
                UserGuideUI.OpenUI(E_GUIDE_UI_TYPE.E_GUIDE);
            }
            if(nGuideId == 6  && nStep == 8)
            {
                ShopUI.i.OnClickClose();
            }

            DoGuide(nGuideId, nStep);
        }

        /// <summary>
        /// Both lookups run before guideRecord is touched, so a missing guide or step leaves the
        /// previous guide state in place.
        /// </summary>
        private void DoGuide(int nGuideId, int nStep)
        {
            if (!guideStepDict.ContainsKey(nGuideId))
            {
                return;
            }
            if (!guideStepDict[nGuideId].ContainsKey(nStep))
            {
                return;
            }

            guideRecord.nCurrentGuideID = nGuideId;
            guideRecord.nCurrentGuideStep = nStep;

            // Checked after the record update, so on every step of guide 2
            // PetAICtrl.i.AllPetGotoScreen(false) is called.
            if (IsNowInTouchGuide)
            {
                PetAICtrl.i.AllPetGotoScreen(false);
            }

            // Both branches read the same fields and make the same two calls, so guide 5 step 7
            // configures the overlay the same way as every other step.
            if (nGuideId == 5 && nStep == 7)
            {
                int nArrowDirVal = guideStepDict[nGuideId][nStep].strArrowDirection;
                float fWidth = guideStepDict[nGuideId][nStep].width;
                float fHeight = guideStepDict[nGuideId][nStep].height;
                int nAttach = guideStepDict[nGuideId][nStep].nAttach;
                int nOffsetX = guideStepDict[nGuideId][nStep].nOffsetX;
                int nOffsetY = guideStepDict[nGuideId][nStep].nOffsetY;
                int nArrowOffset = guideStepDict[nGuideId][nStep].nArrowOffset;
                int nNoticeType = guideStepDict[nGuideId][nStep].nNoticeType;
                int nArrowType = guideStepDict[nGuideId][nStep].nArrowType;


                string strNoticeText = guideStepDict[nGuideId][nStep].strNoticeText;

                // The argument order is height first, then width.
                UserGuideUI.i.SetColliderSize(fHeight, fWidth, nArrowDirVal, nAttach, nOffsetX, nOffsetY, nArrowOffset, nArrowType);
                // The integer noticeType attribute is cast straight to E_GUIDE_NOTICE_TYPE; an
                // enum cast in C# succeeds even when no named member has that value.
                UserGuideUI.i.SetNoticeLabel(strNoticeText, (E_GUIDE_NOTICE_TYPE)nNoticeType);
    
            }
            else
            {
                int nArrowDirVal = guideStepDict[nGuideId][nStep].strArrowDirection;
                float fWidth = guideStepDict[nGuideId][nStep].width;
                float fHeight = guideStepDict[nGuideId][nStep].height;
                int nAttach = guideStepDict[nGuideId][nStep].nAttach;
                int nOffsetX = guideStepDict[nGuideId][nStep].nOffsetX;
                int nOffsetY = guideStepDict[nGuideId][nStep].nOffsetY;
                int nArrowOffset = guideStepDict[nGuideId][nStep].nArrowOffset;
                int nNoticeType = guideStepDict[nGuideId][nStep].nNoticeType;
                int nArrowType = guideStepDict[nGuideId][nStep].nArrowType;


                string strNoticeText = guideStepDict[nGuideId][nStep].strNoticeText;
                UserGuideUI.i.SetColliderSize(fHeight, fWidth, nArrowDirVal, nAttach, nOffsetX, nOffsetY, nArrowOffset, nArrowType);
                UserGuideUI.i.SetNoticeLabel(strNoticeText, (E_GUIDE_NOTICE_TYPE)nNoticeType);
            }
        }

        /// <summary>
        /// Resetting to 0/0 makes IsGuideGoing false before the overlay is closed through
        /// UserGuideUI.i.
        /// </summary>
        private void EndGuide(int nGuideId)
        {
            guideRecord.nCurrentGuideStep = 0;
            guideRecord.nCurrentGuideID = 0;
            UserGuideUI.i.CloseUI();
        }

        /// <summary>
        /// Reads only obj and passes it as a string to the xml setter; an obj that is not a string
        /// arrives as null.
        /// </summary>
        public void OnXmlLoaded(string path, string name, object obj, object param)
        {
            xml = obj as string;
        }

        /// <summary>
        /// Set-only; it replaces the step table. Each node from XMLFactory.GetChildNodes is one
        /// guide, and each of that node's children is one step.
        /// </summary>
        public string xml
        {
            set
            {
                // Cleared first, so guides missing from the new XML do not carry over from an
                // earlier load.
                guideStepDict.Clear();
                XmlNodeList nodeList = XMLFactory.GetChildNodes(value);
                foreach (XmlNode node in nodeList)
                {
                    // A guide node without an id attribute keeps 0, so its steps are filed under
                    // guide 0, the same id that elsewhere means no guide is running.
                    int nGuide = 0;
                    
                    // Attribute names are matched case-sensitively and unknown names are ignored;
                    // if id appears twice, the last value wins.
                    foreach(XmlAttribute  xmlAtt in node.Attributes)
                    {
                        switch(xmlAtt.Name)
                        {
                            case "id":
                                nGuide = CommonUtils.ParseInt(xmlAtt.Value);
                                break;
                        }
                        
                    }
                    XmlNodeList stepNodeList = node.ChildNodes;
                    foreach (XmlNode subNode in stepNodeList)
                    {
                        GuideStepData pStepData = new GuideStepData();

                        // Attributes not matched here keep the GuideStepData defaults of 0 or an
                        // empty string. offsetX, offsetY, noticeType and arrowType must keep their
                        // capital letters, while the other names are all lower case.
                        foreach (XmlAttribute xmlAtt in subNode.Attributes)
                        {
                            switch (xmlAtt.Name)
                            {
                                case "step":
                                    pStepData.nStep = CommonUtils.ParseInt(xmlAtt.Value);
                                    break;
                                case "width":
                                    pStepData.width = CommonUtils.ParseFloat(xmlAtt.Value);
                                    break;
                                case "height":
                                    pStepData.height = CommonUtils.ParseFloat(xmlAtt.Value);
                                    break;
                                case "arrowdirection":
                                    pStepData.strArrowDirection = CommonUtils.ParseInt(xmlAtt.Value);
                                    break;
                                case "attach":
                                    pStepData.nAttach = CommonUtils.ParseInt(xmlAtt.Value);
                                    break;
                                case "offsetX":
                                    pStepData.nOffsetX = CommonUtils.ParseInt(xmlAtt.Value);
                                    break;
                                case "offsetY":
                                    pStepData.nOffsetY = CommonUtils.ParseInt(xmlAtt.Value);
                                    break;
                                case "noticetext":
                                    pStepData.strNoticeText = xmlAtt.Value;
                                    break;
                                case "arrowoffset":
                                    pStepData.nArrowOffset = CommonUtils.ParseInt(xmlAtt.Value);
                                    break;
                                case "noticeType":
                                    pStepData.nNoticeType = CommonUtils.ParseInt(xmlAtt.Value);
                                    break;
                                case "arrowType":
                                    pStepData.nArrowType = CommonUtils.ParseInt(xmlAtt.Value);
                                    break;
                            }
                        }

                        // The guide id comes from the parent node, never from the step's own
                        // attributes.
                        pStepData.nGuide = nGuide;
                        if (!guideStepDict.ContainsKey(pStepData.nGuide))
                        {
                            guideStepDict[pStepData.nGuide] = new Dictionary<int, GuideStepData>();
                        }

                        // A repeated step number, within one node or across two nodes with the
                        // same id, overwrites the earlier entry. A step with no step attribute is
                        // stored as step 0, which DoUserGuide (starting at 1) and DoNextStep
                        // (counting up from 0 + 1) never request.
                        guideStepDict[pStepData.nGuide][pStepData.nStep] = pStepData;
                    }
                }
               
            }
        }
    }
}
