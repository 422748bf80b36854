/*
 * Plain data for one step of one guide, filled from XML attributes. nGuide and nStep key it, and
 * the other fields set the collider, arrow and notice text on the guide overlay.
 */
using UnityEngine;

namespace Com.Zalsafen.Game.Manager
{
    public class GuideStepData
    {
        public int nStep = 0;
        public int nGuide = 0;
        public int strArrowDirection = 0;
        public float width = 0;
        public float height = 0;
        public int nAttach = 0;
        public int nOffsetX = 0;
        public int nOffsetY = 0;
        public string strClickobject = string.Empty;
        public string strNoticeText = string.Empty;
        public int nArrowOffset = 0;
        public int nNoticeType = 0;
        public int nArrowType = 0;
    }
}
