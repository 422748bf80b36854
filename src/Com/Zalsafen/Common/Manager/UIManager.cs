    /*
     * Provides one lazily created shared instance, reached through i, which holds a string-keyed
     * dictionary of YxBaseUI entries that starts empty.
     */
    using UnityEngine;
    using System.Collections.Generic;
    using Com.Zalsafen.Common.Data;
    using Com.Zalsafen.Common.Tool;

	namespace Com.Zalsafen.Common.Manager
    {
		public class UIManager
		{
            private static UIManager _i;
			private Dictionary<string, YxBaseUI> uiDict = new Dictionary<string, YxBaseUI>();
	        
			public UIManager()
			{
			}
	        
			public static UIManager i
			{
				get
				{
					if (_i == null)
					{
						_i = new UIManager();
					}
					return _i;
				}
			}
		}
	}
