/*
 * Holds the id and step of the guide in progress; the constructor calls ParseLocalData before
 * returning, so that call runs for every new record.
 */
using UnityEngine;
using System.Collections;

namespace Com.Zalsafen.Game.Manager
{

    public class GuideRecord
    {
        public int nCurrentGuideID;
        public int nCurrentGuideStep;

        public GuideRecord()
        {
            ParseLocalData();
        }
        public void ParseLocalData()
        {
          
        }

        public void SaveToLocal()
        {
            
        }

        private Hashtable GetLocalTable()
        {
            return null;
        }
    }
}
