/*
 * Static helpers that the game's UI and scene code call directly: time scaling, scene loading,
 * destroying and toggling objects, NGUI label and sprite lookups, item resource paths, currency
 * checks and deductions, text fitting, and texture and mesh combining. Most button helpers find a
 * label or sprite by scanning only the direct children of the given object and taking the first
 * match, so several setters depend on GetBtnLabel and GetBtnSprite. Item texture paths come from
 * the item's type and sub type, read from ItemMgr when the item is known and otherwise derived
 * from the id; UnityTools.GetRes then loads the texture, and a callback assigns it.
 * CheckMyOptionLimit only reports shortages, while SubMyBone and SubMyMoney change
 * UserMgr.i.MyUserData.moneyData. CombineMask does its pixel math on a background thread and hands
 * the result back to the main thread through GameBridge.yxClient.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Manager;

using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.UI;


namespace Com.Zalsafen.Game.Tool{
	public static class GameTool {
        /// <summary>
        /// Inclusive code-point bounds used by IsZh; CharWidth measures characters in this range,
        /// and six bracket characters, as full glyphs instead of half the font size.
        /// </summary>
        private const int ZH_MIN = 0x4E00;
        private const int ZH_MAX = 0x9FA5;

		/// <summary>
		/// Read once when the class is initialized, so ScaleTime always scales from this base step
		/// and not from the current fixedDeltaTime; scaling from the current value would leave
		/// fixedDeltaTime at 0 after Pause, because Resume would then compute 1 × 0.
		/// </summary>
		private static float fixedDeltaTime=Time.fixedDeltaTime;
		
		/// <summary>
		/// Chooses the branch in UploadFile: true writes through the UpYun client, false posts
		/// through the game's HTTP manager. Nothing in this class changes it.
		/// </summary>
		public static bool isUpYun=false;
		
		public static void Pause ()
		{
			ScaleTime(0f);
		}
		
		/// <summary>
		/// Scales the physics step along with game time so the two stay in proportion; for example,
		/// with a base step of 0.02, a scale of 0.5 gives timeScale 0.5 and fixedDeltaTime 0.01,
		/// and a scale of 0 stops both.
		/// </summary>
		public static void ScaleTime (float scale)
		{
			Time.timeScale = scale;
			Time.fixedDeltaTime=scale*fixedDeltaTime;
		}
		
		public static void Resume() {
			ScaleTime (1f);
		}

		public static void LoadLevel(int level) {
			Application.LoadLevel(level);
		}

		/// <summary>
		/// Returns the AsyncOperation so the caller can poll it or yield on it while the scene
		/// loads; the int overload uses the non-async Application.LoadLevel.
		/// </summary>
		public static AsyncOperation LoadLevel(string lvlName) {
			DebugTool.LogError("1111111111111111111111111111111111111111111111111111111111111111111111111111111111  " + lvlName);
			AsyncOperation ao = Application.LoadLevelAsync(lvlName);
			return ao;
		}
				
		/// <summary>
		/// In the UpYun branch the key argument is not used; the target name comes from dto parsed
		/// as a FileDto, and an MD5 of the file is set before writing. The other branch passes key,
		/// path and dto to the HTTP manager along with the configured download server.
		/// </summary>
		public static void UploadFile(string key, string path, BaseDto dto){
			if (isUpYun) {
				UpYunLibrary.UpYun up = new UpYunLibrary.UpYun("BUCKET_NAME", "OPERATOR_NAME", "OPERATOR_PASSWORD");//创建up示例
				byte[] bs;
				// The whole file is read into memory, and both streams are disposed at the end of
				// the using block, before md5_file receives the same path.
				using (FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))//读取文件
				using (BinaryReader bin = new BinaryReader(fs))//创建byte流
				{
					bs = bin.ReadBytes((int)fs.Length);//把文件读取到byte流中
				}
				up.setContentMD5(UpYunLibrary.UpYun.md5_file(path));//提供md5签名 选用,用于校验
				FileDto fileDto = dto.ParseDto<FileDto>();
				up.writeFile(fileDto.file, bs, true);//写入文件
			} else {
				GameBridge.yxClient.httpManager.UploadFile(YxCfgMgr.i.yxCfgData.downServer, key, path, "application/octet-stream", dto);
			}
		}

		public static void Destroy(GameObject go){
			GameObject.Destroy(go);
		}
		
		/// <summary>
		/// Destroys the entire GameObject that owns the component, not only the component; a null
		/// component is ignored.
		/// </summary>
		public static void Destroy(Component comp){
			if(comp==null){
				return;
			}
			Destroy(comp.gameObject);
		}
		
		public static void Destroy(params object[] eles){
			UnityTools.Destroy(eles);
		}

		/// <summary>
		/// Loading the scene named Empty replaces the current scene and drops its objects; the
		/// returned load operation is discarded.
		/// </summary>
		public static void FreeMemory() {
			LoadLevel("Empty");
		}
		
		// 销毁/清除节点下所有子节点 
		public static void DestroyAllChild(Transform tfParent)
		{
			// Destroying while iterating by index works because GameObject.Destroy is deferred to
			// the end of the frame, so childCount and the indices stay the same during the loop.
			if( tfParent == null || tfParent.childCount == 0)
				return;
			
			for( int i=0; i<tfParent.childCount; i++ )
			{
				Destroy(tfParent.GetChild(i).gameObject);
			}
		}
		
        /// <summary>
        /// Every public overload funnels into this method. The font comes from Global.i, and if
        /// that singleton doesn't exist yet the label keeps its current font.
        /// </summary>
        private static void SetUILabelFont(UILabel lab)
        {
            if( lab == null || Global.i == null )
				return;
            
			lab.trueTypeFont = Global.i.dftFont;
        }
		
		/// <summary>
		/// Null entries are passed on and ignored by the single-label overload.
		/// </summary>
		public static void SetUILabelFont(params UILabel[] labs)
        {
			if(labs == null)
				return;
			
			for(int i = 0; i < labs.Length; i++){
				UILabel lab = labs[i];
				SetUILabelFont(lab);
			}
	    }
		
		public static void SetUILabelFont(List<UILabel> lables)
        {
			if(lables == null)
				return;
			
			for(int i = 0; i < lables.Count; i++){
				if(null == lables[i])
					continue;
				
				UILabel label = lables[i];
				SetUILabelFont(label);
			}
	    }
		
		public static void SetTextMeshFont(params TextMesh[] tms)
        {
			if(tms == null)
				return;
			
			for(int i = 0; i < tms.Length; i++){
				TextMesh tm = tms[i];
				SetTextMeshFont(tm);
			}
	    }
		
        /// <summary>
        /// Sets both the renderer's material and the font, because a TextMesh draws with its
        /// MeshRenderer's material, and changing only the font would still draw from the old font
        /// texture. Objects without a MeshRenderer are left unchanged.
        /// </summary>
        private static void SetTextMeshFont(TextMesh txt)
        {
            if(txt == null)
				return;
			
			MeshRenderer mRend = txt.gameObject.GetComponent<MeshRenderer>();
			if(mRend == null)
				return;
			
			mRend.material = Global.i.dftFont.material;
			txt.font = Global.i.dftFont;
        }
		
		/// <summary>
		/// A null txt leaves the label unchanged, whereas calling SetUILabelText directly with null
		/// clears the label.
		/// </summary>
		public static void SetBtnText(GameObject obj, string txt){
			if(null == obj || txt == null)
				return;
			
			SetUILabelText(GetBtnLabel(obj), txt); 
		}

        /// <summary>
        /// Null text is written as an empty string; if the assignment throws, the error is logged
        /// and the label is cleared, and the exception is not passed on.
        /// </summary>
        public static void SetUILabelText(UILabel lab, string txt)
        {
            if( lab == null )
				return;
			
			try {
				lab.text = txt == null ? string.Empty : txt;
			} catch(Exception e) {
				DebugTool.LogError("=======================设置文字出错, exception:" + e.Message);
				lab.text = string.Empty;
			}
        }

		public static void SetBtnFont(params GameObject[] objs){
			if(objs == null)
				return;
			for(int i = 0; i < objs.Length; i++){
				GameObject obj = objs[i];
				SetUILabelFont(GetBtnLabel(obj));
			}
		}
		
		public static void SetBtnChildrenFont(GameObject obj){
			if(null == obj)
				return;				
			List<UILabel> labelList = UnityTools.FindCompentInChildren<UILabel>(obj.transform);
			SetUILabelFont(labelList);
		}
		
        /// <summary>
        /// Uses the first direct-child label of each input's GameObject; inputs without one are
        /// skipped.
        /// </summary>
        public static void SetInputFont(params UIInput[] objs)
        {
			if(objs == null)
				return;
            for(int i = 0; i < objs.Length; i++)
            {
                UIInput input = objs[i];
                UILabel lab = GetBtnLabel(input.gameObject);
                if(lab != null)
                {
                    SetUILabelFont(lab);
                }
            }   

        }
		
		/// <summary>
		/// Returns null both for a null object and when no direct child has a UILabel, so callers
		/// can't tell those two cases apart.
		/// </summary>
		public static string GetBtnText(GameObject obj){
			if(null == obj)
				return null;
			
			UILabel lab = GetBtnLabel(obj);
			if(null != lab){
				return lab.text;
			}
			return null;
		}
		
		/// <summary>
		/// Prefers a UISprite on the object itself, then falls back to GetBtnSprite's search. An
		/// empty name is ignored, so an existing sprite is never blanked.
		/// </summary>
		public static void InitBtnSprName(GameObject obj, string sprName){
			if(null == obj )
				return;
			
			if(CommonUtils.IsEmpty(sprName))
				return;
			
			if(obj.GetComponent<UISprite>() != null){
				obj.GetComponent<UISprite>().spriteName = sprName;
				return;
			}
			
			UISprite spr = GetBtnSprite(obj);
			if(null == spr)
				return;
			
			spr.spriteName=sprName;
		}

		/// <summary>
		/// Gives all four button states the same sprite, so pressing, hovering or disabling doesn't
		/// change the image.
		/// </summary>
		public static void InitBtnSprName(UIButton btn, string sprName){
			if(btn == null || CommonUtils.IsEmpty(sprName))
				return;

			btn.normalSprite = sprName;
			btn.pressedSprite = sprName;
			btn.hoverSprite = sprName;
			btn.disabledSprite = sprName;
		}
		
		/// <summary>
		/// Search order is the object's own sprite, then a sprite on the button's tweenTarget, then
		/// the first direct child that has one; grandchildren are never searched.
		/// </summary>
		public static UISprite GetBtnSprite(GameObject obj){
			if(null == obj)
				return null;
			
			UISprite spr = obj.GetComponent<UISprite>();
			if(null != spr)
				return spr;
			UIButton btn = obj.GetComponent<UIButton>();
			if(null != btn) {
				spr = btn.tweenTarget.GetComponent<UISprite>();
				if(spr != null)
					return spr;
			}

			Transform tfObj = obj.transform;
			Transform child = null;
			
			for(int i = 0; i < tfObj.childCount; ++i){
				child = tfObj.GetChild(i);
				spr = child.GetComponent<UISprite>();
				if(null != spr)
					return spr;
			}
			return null;
		}

		/// <summary>
		/// Runs only the child scan from GetBtnSprite, skipping the object's own sprite and the
		/// button target.
		/// </summary>
		public static UISprite GetBtnSpriteInChild(GameObject obj){
			if(null == obj)
				return null;
			
			Transform tfObj = obj.transform;
			Transform child = null;
			UISprite spr = null;
			for(int i = 0; i < tfObj.childCount; ++i){
				child = tfObj.GetChild(i);
				spr = child.GetComponent<UISprite>();
				if(null != spr){
					return spr;
				}
			}
			return null;
		}

		/// <summary>
		/// Looks only at direct children in index order and returns the first UILabel, so a label
		/// on the object itself or deeper in the hierarchy is not found. Most label setters and
		/// getters in this class depend on this lookup.
		/// </summary>
		public static UILabel GetBtnLabel(GameObject obj){
			if(null == obj)
				return null;
			
			Transform tfObj = obj.transform;
			Transform child = null;
			UILabel lab = null;
			
			for(int i = 0; i < tfObj.childCount; ++i){
				child = tfObj.GetChild(i);
				lab = child.GetComponent<UILabel>();
				if(null != lab){
					return lab;
				}
			}
			return null;
		}
		
		
		/// <summary>
		/// Transform.GetChild returns a transform for every valid index, so in practice this
		/// returns null only when obj is null or has no children.
		/// </summary>
		public static GameObject GetChildGo(GameObject obj){
			if(null == obj)
				return null;
		
			Transform tfObj = obj.transform;
			Transform child = null;
			for(int i = 0; i < tfObj.childCount; ++i){
				child = tfObj.GetChild(i);
				if(null != child){
					return child.gameObject;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Declared as an extension method, so it can also be called as go.SetBtnLabelTxt(text); a
		/// missing label logs a warning and does not throw.
		/// </summary>
		public static void SetBtnLabelTxt(this GameObject obj, string strText) {
			UILabel lab = GetBtnLabel(obj);
			if(null != lab){
				lab.text = strText;
			} else {
				DebugTool.LogWarning("SetBtnLabelTxt label is null");
			}
		}
		
		public static void SetBtnLabelColor(GameObject obj, Color color) {
			UILabel lab = GetBtnLabel(obj);
			if(null != lab){
				lab.color = color;
			} else {
				DebugTool.LogWarning("SetBtnLabelTxt label is null");
			}
		}
		
		public static void SetBtnSpriteName(GameObject obj, string strName){
			UISprite spr = GetBtnSprite(obj);
			if(null != spr){
				spr.spriteName = strName;
			} else {
				DebugTool.LogWarning("SetBtnSpriteName sprite is null");
			}
		}
		
		/// <summary>
		/// activeInHierarchy is false when any ancestor is inactive, so this test is stricter than
		/// checking activeSelf.
		/// </summary>
		public static bool IsActive(GameObject obj){
			return null != obj && obj.activeInHierarchy;
		}
		
		/// <summary>
		/// The object parameter lets this be passed as a one-argument callback; its value is
		/// ignored.
		/// </summary>
		public static void Exit(object param) {
			Exit();
		}

        /// <summary>
        /// Builds a 1x1 ARGB32 texture without mipmaps; Apply uploads the pixel so it can be drawn.
        /// The caller owns the texture and is responsible for destroying it.
        /// </summary>
        public static Texture2D Bld1PxTt(Color color)
        {
            Texture2D tt = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            tt.SetPixel(0, 0, color);
            tt.Apply();
            return tt;
        }
		
		/// <summary>
		/// Kills the process directly, so the normal application quit sequence and its callbacks do
		/// not run.
		/// </summary>
		public static void Exit() {
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
		
		public static void SetActive(GameObject obj, bool state){
			NGUITools.SetActive(obj, state);
		}

		/// <summary>
		/// Each transform's GameObject is toggled through NGUITools.SetActive, as in the
		/// single-object overload.
		/// </summary>
		public static void SetActive(bool state, params Transform[] tfs){
			for(int i = 0; i < tfs.Length; i++) {
				GameObject go = tfs[i].gameObject;
				NGUITools.SetActive(go, state);
			}
		}

		
		public static void SetActive(bool state, params GameObject[] objs){
			for(int i = 0; i < objs.Length; i++) {
				GameObject go = objs[i];
				NGUITools.SetActive(go, state);
			}
		}
		
		
		
		public static void SetLayer(GameObject gameObject, int layer){
			NGUITools.SetLayer(gameObject, layer);
		}

        #region GameTools
        #region GetDto
        /// <summary>
        /// Thin generic wrappers over GameBridge's DTO and logic managers, so callers don't have to
        /// reach into GameBridge themselves.
        /// </summary>
        public static T GetDto<T>() where T : BaseDto
        {
            return GameBridge.dtoMgr.GetDto<T>();
        }
        #endregion
        #region GetLogic
        public static T GetLogic<T>() where T : ABaseLogic
        {
            return GameBridge.logicMgr.GetLogic<T>();
        }

        #endregion

		#region PetIcon Name
		public static string GetPetIconSpriteName(PetData data)
		{
			if (null == data || null ==data.petCfgData)
			{
				return string.Empty;
			}
			return data.petCfgData.m_strHeadTex;
		}

        /// <summary>
        /// This overload has no null check, so the type id must exist in PetTypeCfgMgr.
        /// </summary>
        public static string GetPetIconSpriteName(int type)
        {
            PetTypeData data = PetTypeCfgMgr.i.GetDataById(type);
            return data.m_strHeadTex;
		}
		#endregion

        /// <summary>
        /// Each input's length must fall in the inclusive range LIMIT_PSW_NUM to LIMIT_PSW_MAX. The
        /// first failure shows a single alert and returns false; an empty array returns true.
        /// </summary>
        public static bool ValidPsw(params UIInput[] inputs)
        {
            if (inputs == null)
                return false;

            for (int i = 0; i < inputs.Length; i++)
            {
                UIInput input = inputs[i];
                if (input.value.Length < Constants.LIMIT_PSW_NUM || input.value.Length > Constants.LIMIT_PSW_MAX)
                {
                    TipMgr.i.Alert(string.Format(LocalLang.PSW_LIMIT, Constants.LIMIT_PSW_NUM, Constants.LIMIT_PSW_MAX));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same inclusive length check as ValidPsw, using the account limits and the account
        /// message.
        /// </summary>
        public static bool ValidAccount(params UIInput[] inputs)
        {
            if(inputs == null)
                return false;

            for (int i = 0; i < inputs.Length; i++)
            {
                UIInput input = inputs[i];
                if (input.value.Length < Constants.LIMIT_ACCOUNT_MIN || input.value.Length > Constants.LIMIT_ACCOUNT_MAX)
                {
                    TipMgr.i.Alert(string.Format(LocalLang.ACCOUNT_LIMIT, Constants.LIMIT_ACCOUNT_MIN, Constants.LIMIT_ACCOUNT_MAX));
                    return false;
                }
            }
            return true;
        }
        #endregion


		/// <summary>
		/// Gender code "1" maps to male and "2" to female. Null data defaults to female, and any
		/// other code gives an empty name.
		/// </summary>
		public static string GetPetSexIconSpriteName(PetData data)
		{
			if(null == data)
				return "female";
			
			if("1" == data.m_Gender) {
				return "male";
			} else if("2" == data.m_Gender) {
				return "female";
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Indexes 0 and 1 keep their number, 2 to 5 are shifted down by one, and 6 and 7 are
		/// shifted down with a suffix of 0 when isSame and 1 otherwise, so 6 with isSame false
		/// gives bar_sign_5_1. A negative index fails the first test and passes the second, giving
		/// bar_sign_ followed by the index minus one. Anything above 7 gives an empty string.
		/// </summary>
		public static string GetRelationIconSpriteName(int relationIndex, bool isSame)
		{
			if(0 <= relationIndex && 1 >= relationIndex)
				return "bar_sign_" + relationIndex;
			
			if(5 >= relationIndex)
				return "bar_sign_" + (relationIndex - 1);
			
			if(7 >= relationIndex)
				return "bar_sign_" + (relationIndex - 1) + "_" + (isSame ? 0 : 1);
			
			return string.Empty;
		}

		/// <summary>
		/// 数组转字符串
		/// </summary>
		/// <returns>The arr to string.</returns>
		/// <param name="vals">Vals.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static string getArrToString<T>(T[] vals)
		{
			// Every element, including the last, is followed by one space, so {1, 2} gives "1 2 ";
			// an empty array gives an empty string.
			string str = string.Empty;
			for(int i = 0; i < vals.Length; i ++)
			{
				T val = vals[i];
				str += val.ToString() + " ";
			}

			return str;
		}

		/// <summary>
		/// 获取Label能显示的文本
		/// </summary>
		/// <param name="content"> Label.</param>
		/// <param name="p"> 文本.</param>
		public static string GetDisplayTxt(UILabel content,string p)
		{
			// If p is longer than a rough character budget, the method walks p character by
			// character, adding CharWidth plus spacing, and starts a new line on a newline, when a
			// character would overflow, or when a line is filled exactly. Once the line count
			// reaches the label's maximum, the text is cut and "..." is appended. The method
			// relies on NGUIText's current finalSize and finalSpacingX, which it does not set
			// itself.
			if (null == content || p == null)
				return string.Empty;
			
			int curMaxLineCount = content.maxLineCount > 0 ? content.maxLineCount : 1;   //内容显示区域能放下的最大的行数
			
			// Budget of characters that surely fit; for example, 2 lines, a width of 200 and a
			// finalSize of 20 give 20 characters, and integer division drops any remainder.
			int totalCount = curMaxLineCount * content.width / NGUIText.finalSize;   //这就是能放下的做少个字
			
			if (p.Length <= totalCount) {
				return p;
			}

			int index = 0;
			int curLineIndex = 0;
			
			float curLineLength = 0;    //当前行已经有的宽度
			
			
			while (index < p.Length)
			{
				char c = p[index];
				// index advances before the break checks, so when the loop stops it points just
				// past the character that ended the last line.
				index++;
				//换行符
				if (c == '\n')
				{
					curLineIndex++;
					curLineLength = 0;
					if(curLineIndex == curMaxLineCount)
						break;
					continue;
				}

				//需要占位的字符数
				float charWidth = CharWidth(content.fontSize, c);

				if(charWidth != 0)
					charWidth += NGUIText.finalSpacingX;
				
				// The character that doesn't fit starts the next line, so that line begins with
				// this character's width.
				if (curLineLength + charWidth > content.width)    //如果这一行放不下这个字符，就进行换行
				{
					curLineIndex++;
					curLineLength = charWidth;
					if(curLineIndex == curMaxLineCount)
						break;
					continue;
				}

				if (curLineLength + charWidth == content.width)    //如果这个字符刚好放满这一行，就进行换行
				{
					curLineIndex++;
					curLineLength = 0;
					if(curLineIndex == curMaxLineCount)
						break;
					continue;
				}
				
				//累计
				curLineLength += charWidth;
			}
			
			// Reaching the end of p before using up every line means the text fits after all, so
			// it is returned whole.
			if (curLineIndex < curMaxLineCount)
				return p;
			
			// Cuts three characters from the stop point to make room for the ellipsis; for
			// example, a stop at index 15 keeps 12 characters plus "...". Mathf.Max keeps the
			// length at zero or more when the stop comes within the first three characters.
			return p.Substring(0, Mathf.Max(0, index - 3)) + "...";
		}

		public static bool isEmpty(string type) 
		{
			return type == null || type == string.Empty;
		}

		/// <summary>
		/// 判断语言是否特殊，这个课程填入的宽度一定要扩充
		/// </summary>
		/// <returns>The limit word length.</returns>
		/// <param name="INPUT_LIMIT">Input_ limit.</param>
		public static int GetLimitWordLength(int INPUT_LIMIT)
		{
			// For en_US only, the limit is doubled with a left shift, so 10 becomes 20; every
			// other language keeps the given limit.
			string str = PrisaLin.GetSysLanguage();
			return str == "en_US" ? INPUT_LIMIT << 1 : INPUT_LIMIT;

		}
		
		/// <summary>
		/// 通过道具ItemId 获取Fbx资源路径
		/// </summary>
		/// <returns>The fbx path by item identifier.</returns>
		/// <param name="itemId">Item identifier.</param>
		public static string GetFbxPathByItemId(this string itemId){
			// Starts from the folder chosen by GetResPathByItemId and appends a model name. Paint
			// items always append the configured fbxId; other items append it only when it is
			// non-empty and not "0", and otherwise append the item id. Every branch uses
			// GetStdItem's result without a null check, so the id must be known to ItemMgr.
			string path = GetResPathByItemId(itemId);
			int id = CommonUtils.ParseInt16(itemId);
			ItemTypes type =  ItemConstants.GetItemTypeById(id);
			switch(type){
				case ItemTypes.Paint:
					path += ItemMgr.i.GetStdItem(itemId).fbxId;
				break;
                default:
                    if (!CommonUtils.IsEmpty(ItemMgr.i.GetStdItem(itemId).fbxId) && ItemMgr.i.GetStdItem(itemId).fbxId != "0")
 					    path += ItemMgr.i.GetStdItem(itemId).fbxId;
                    else
					    path += itemId;
				break;
			}
			return path;
		}
		
		/// <summary>
		/// 通过道具ItemId 获取道具类型
		/// </summary>
		/// <returns>The item type by identifier.</returns>
		/// <param name="itemId">Item identifier.</param>
		public static ItemTypes GetItemTypeById(string itemId){
			int id = CommonUtils.ParseInt16(itemId);
			return ItemConstants.GetItemTypeById(id);
		}
		
		/// <summary>
		/// Only mask, skin and eyeball clothes get the item id appended here; other clothes stop at
		/// ItemRes/Clothes/, and types not listed return just ItemRes/.
		/// </summary>
		public static string GetResPathByItemId(string itemId){
			string path = "ItemRes/";
			ItemTypes type = GetItemTypeById(itemId);
			switch(type){
				case ItemTypes.Clothes:
					path += "Clothes/";
					// Here the sub type always comes from the numeric id through ItemConstants;
					// the texture path methods read it from ItemMgr when they can.
					ClothSubs sub = (ClothSubs)ItemConstants.GetItemSubById(CommonUtils.ParseInt16(itemId));
					switch(sub){
                        case ClothSubs.Mask:
                        case ClothSubs.Mask2:
                            path += "Mask/" + itemId;
						break;
                        case ClothSubs.Skin:
                            path += "Skin/" + itemId;
						break;
                        case ClothSubs.EyeBall:
                            path += "EyeBall/" + itemId;
                        break;
					}
				break;
				case ItemTypes.Paint:
					path += "Paint/";
				break;
				case ItemTypes.Consumables:
					path += "Consumables/";
				break;
				case ItemTypes.Other:
					path += "Other/";
				break;
			}
			return path;
		}

		public static string GetIcon(string itemId){
			return "icon/" + itemId;
		}

		public static void LoadAndSetTexture(string itemId, UITexture uiTexture){
			UnityTools.GetRes<Texture>(GetTexturePathByItemId(itemId), TextureDownLoadCallBack, uiTexture);
		}
		
		public static void LoadAndSetTextureByItemId(string itemId, Transform tf){

			UnityTools.GetRes<Texture>(GetTexturePathByItemId(itemId), TransformTextureDownLoadCallBack, tf);
		}
		
		public static void LoadAndSetTextureByPath(string path, Transform tf){
			UnityTools.GetRes<Texture>(path, TransformTextureDownLoadCallBack, tf);
		}

		private static void TransformTextureDownLoadCallBack(DownLoadData data) {
			if(null != data && null != data.param) {
				Transform tf = data.param as Transform;
				tf.renderer.material.mainTexture = data.obj as Texture;
			}
		}

		private static void TextureDownLoadCallBack(DownLoadData data) {
			if(null != data && null != data.param) {
				UITexture tt = data.param as UITexture;
				tt.mainTexture = data.obj as Texture;
			}
		}

		public static void LoadAndSetIconTexure(string itemId, UITexture uiTexture){
			UnityTools.GetRes<Texture>(GetIcon(itemId), IconDownLoadCallBack, uiTexture);
		}

		private static void IconDownLoadCallBack(DownLoadData data) {
			if(null != data && null != data.param) {
				UITexture tt = data.param as UITexture;
				tt.mainTexture = data.obj as Texture;
			}
		}
		
		/// <summary>
		/// Uses the same folder layout as GetTexturePathByItemId, but the file name is the pngId
		/// passed in. Type and sub come from the ItemMgr entry when one exists and from the numeric
		/// id otherwise.
		/// </summary>
		public static string GetTexturePathByItemIdPngId(string itemId, string pngId){
			string path = "ItemRes/";
			StdItem item = ItemMgr.i.GetStdItem(itemId);
			ItemTypes type =  (ItemTypes)0;
			int sub = 0;
			if(null == item){
			    type = GetItemTypeById(itemId);
				sub = ItemConstants.GetItemSubById(CommonUtils.ParseInt16(itemId));
			} else {
				type = (ItemTypes)item.Type;
				sub = item.Sub;
			}

			switch(type){
				case ItemTypes.Clothes:
					path += "Clothes/";
					ClothSubs mysub = (ClothSubs)sub;
					switch(mysub){
                        case ClothSubs.Mask:
                        case ClothSubs.Mask2:
                            path += "Mask/" + pngId;
						break;
                        case ClothSubs.Skin:
                            path += "Skin/" + pngId;
						break;
                        case ClothSubs.EyeBall:
                            path += "EyeBall/" + pngId;
                        break;
					    default:
						    path += pngId;
						break;
					}
				break;
				case ItemTypes.Paint:
					path += "Paint/Textures/";
					PaintSubs psub = (PaintSubs)sub;
					switch(psub){
						case PaintSubs.Floor:
                            path += "Floor/" + pngId;
						break;
						case PaintSubs.Fence:
                            path += "YardFence/" + pngId;
						break;
						default:
							path += pngId;
						break;
					}
				break;
				case ItemTypes.Consumables :
					path += "Consumables/Textures/" + pngId;
				break;
				case ItemTypes.Other :
					path += "Other/Textures/" + pngId;
				break;

			}
			return path;
		}

		/// <summary>
		/// Type and sub come from the ItemMgr entry when one exists and from the numeric id
		/// otherwise. The file name is the entry's pngId, or the id itself for unknown items; for
		/// example, a known paint item with the Floor sub gives ItemRes/Paint/Textures/Floor/
		/// followed by its pngId.
		/// </summary>
		public static string GetTexturePathByItemId(string itemId){

			string path = "ItemRes/";
			StdItem item = ItemMgr.i.GetStdItem(itemId);
			ItemTypes type =  (ItemTypes)0;
			int sub = 0;
			string pngId = itemId;
			if(null == item){
			    type = GetItemTypeById(itemId);
				sub = ItemConstants.GetItemSubById(CommonUtils.ParseInt16(itemId));
				pngId = itemId;
			} else {
				type = (ItemTypes)item.Type;
				sub = item.Sub;
				pngId = item.pngId;
			}
			switch(type){
				case ItemTypes.Clothes:
					path += "Clothes/";
					ClothSubs mysub = (ClothSubs)sub;
					switch(mysub){
                        case ClothSubs.Mask:
                        case ClothSubs.Mask2:
                            path += "Mask/" + pngId;
						break;
                        case ClothSubs.Skin:
                            path += "Skin/" + pngId;
						break;
                        case ClothSubs.EyeBall:
                            path += "EyeBall/" + pngId;
                        break;
					    default:
						    path += pngId;
						break;
					}
				break;
				case ItemTypes.Paint:
					path += "Paint/Textures/";
					PaintSubs psub = (PaintSubs)sub;
					switch(psub){
                        case PaintSubs.Floor:
                            path += "Floor/" + pngId;
						break;
                        // Fences live under "YardFence/". The pngId variant above resolves them
                        // the same way.
                        case PaintSubs.Fence:
                            path += "YardFence/" + pngId;
                            break;
						default:
							path += pngId;
						break;
					}
				break;
				case ItemTypes.Consumables :
					path += "Consumables/Textures/" + pngId;
				break;
				case ItemTypes.Other :
					path += "Other/Textures/" + pngId;
				break;

			}
			return path;
		}
		

		/// <summary>
		/// 获取ItemId的资源并回调
		/// </summary>
		/// <param name="itemId">Item identifier.</param>
		public static void GetTextureByItemId(string itemId, bool isDay = true, DownLoadCallBack call = null, object param = null){
			// The night variant is requested by appending _1 to the day path.
			string path = GetTexturePathByItemId(itemId);
			if(!isDay){
				path += "_1";
			}
			UnityTools.GetRes<Texture>(path, call, param);
		}
		
		/// <summary>
		/// 获取头像
		/// </summary>
		/// <param name="userData">User data.</param>
		public static void GetHeadImg(UserData userData, DownLoadCallBack callback, object param = null){
			if(null == userData)
				return;
			if(CommonUtils.IsEmpty(userData.m_strHeadImg))
				return;
			
			GetHeadImg(userData.m_strHeadImg, userData.m_nHeadImgVer, callback, param);
		}
		
		/// <summary>
		/// On the web player the image string is used as given, and the extra true flag is passed.
		/// Elsewhere it is appended to the client's image folder. The version number is passed to
		/// GetWWW in both cases.
		/// </summary>
		public static void GetHeadImg(string m_strHeadImg, int m_nHeadImgVer, DownLoadCallBack callback, object param = null){
			if(CommonUtils.IsEmpty(m_strHeadImg))
				return;

			if(PrisaLin.IsWebPlayer) {
				UnityTools.GetWWW<Texture>(m_strHeadImg, m_nHeadImgVer, callback, param, true);
			} else {
				UnityTools.GetWWW<Texture>(GameBridge.yxClient.imgFolder + m_strHeadImg, m_nHeadImgVer, callback, param);
			}
		}
		
		/// <summary>
		/// Depth-first search in pre-order: the root itself is checked first, then each child's
		/// whole subtree in order, so a deep match in an earlier child wins over a shallower one in
		/// a later child.
		/// </summary>
		public static Transform FindTransformInChildren(this Transform root, string target){
			if(null == root)
				return null;
			
			if(root.name == target){
				return root;
			}
			for(int i = 0; i < root.childCount; i++){
				Transform child = root.GetChild(i);
				Transform result = FindTransformInChildren(child, target);
				if(null == result)
					continue;
				return result;
			}
			
			return null;
		}

		/// <summary>
		/// Waits until the end of the current frame once and does nothing else.
		/// </summary>
		public static IEnumerator WaitForRotateTowards(Transform tf, Transform target) {
			yield return new WaitForEndOfFrame();
		}

		public static void RotateTowards(Transform tf, Transform target) {
			RotateTowards(tf, target.position);
		}

		/// <summary>
		/// Only yaw changes: the direction is flattened onto the XZ plane, and pitch and roll are
		/// set to zero after the slerp. Each call covers 8 × deltaTime of the remaining turn, about
		/// 0.13 at 60 fps, so it has to run every frame to finish turning.
		/// </summary>
		public static void RotateTowards(Transform tf, Vector3 pos) {
			Vector3 p = pos - tf.position;
			p.y = 0;

			tf.rotation = Quaternion.Slerp(tf.rotation, Quaternion.LookRotation(p), 8f * Time.deltaTime);
			tf.eulerAngles = new Vector3(0, tf.eulerAngles.y, 0);
		}
		
		/// <summary>
		/// Bound bones are spent first. If BindBone is positive, the whole cost comes off it and
		/// any shortfall carries into Bone; for example, BindBone 3, Bone 10 and a cost of 5 leave
		/// BindBone 0 and Bone 8. With no bound bones, the cost comes from Bone.
		/// </summary>
		public static void SubMyBone(int boneNum){
			if(UserMgr.i.MyUserData.moneyData.BindBone > 0){
				UserMgr.i.MyUserData.moneyData.BindBone -= boneNum;
				if(UserMgr.i.MyUserData.moneyData.BindBone < 0){
					UserMgr.i.MyUserData.moneyData.Bone += UserMgr.i.MyUserData.moneyData.BindBone;
					UserMgr.i.MyUserData.moneyData.BindBone = 0;
				}
			} else {
				UserMgr.i.MyUserData.moneyData.Bone -= boneNum;
			}
		}
		
		/// <summary>
		/// Checks level, then gold, then bones, and shows an alert only for the first unmet
		/// requirement; a limit of 0 skips that check. With isUseTotalBone, HasEnoughBone decides,
		/// and otherwise only unbound Bone counts. Returns true only when every nonzero limit
		/// passes, and never deducts anything.
		/// </summary>
		public static bool CheckMyOptionLimit(int goldLimt, int boneLimit, bool isUseTotalBone = true, int lvLimit = 0){
			bool result = false;
			if(lvLimit != 0 && UserMgr.i.MyUserData.m_nLv < lvLimit) {
				TipMgr.i.Alert(string.Format(LocalLang.HINT_MIN_LEVEL, lvLimit));
			} else if(goldLimt != 0 && UserMgr.i.MyUserData.moneyData.Gold < goldLimt) {
				TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_GLOD_LACK, UserMgr.i.MyUserData.moneyData.Gold, goldLimt));
			} else {
				if(boneLimit != 0) {
					if(isUseTotalBone){
						if(!UserMgr.i.MyUserData.moneyData.HasEnoughBone(boneLimit)) {
							TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, boneLimit));
							return result;
						}
					} else if(UserMgr.i.MyUserData.moneyData.Bone < boneLimit){
						TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_BONE_NOBIND_LACK, UserMgr.i.MyUserData.moneyData.Bone, boneLimit));
						return result;
					}
				}
				
				result = true;				
			}
			return result;
		}
		
		/// <summary>
		/// Deducts gold, then bones: bound bones first, as in SubMyBone, when isUseTotalBone is
		/// set, and Bone only otherwise. Gold and Bone are then clamped to zero, so overspending
		/// ends at zero; for example, Bone 2, a cost of 5 and no bound bones leave Bone at 0.
		/// </summary>
		public static void SubMyMoney(int goldNum, int boneNum, bool isUseTotalBone = true){
			UserMgr.i.MyUserData.moneyData.Gold -= goldNum;
			if(isUseTotalBone){
				if(UserMgr.i.MyUserData.moneyData.BindBone > 0){
					UserMgr.i.MyUserData.moneyData.BindBone -= boneNum;
					if(UserMgr.i.MyUserData.moneyData.BindBone < 0){
						UserMgr.i.MyUserData.moneyData.Bone += UserMgr.i.MyUserData.moneyData.BindBone;
						UserMgr.i.MyUserData.moneyData.BindBone = 0;
					}
				} else {
					UserMgr.i.MyUserData.moneyData.Bone -= boneNum;
				}
			} else {
				UserMgr.i.MyUserData.moneyData.Bone -= boneNum;
			}
			if(UserMgr.i.MyUserData.moneyData.Bone < 0)
				UserMgr.i.MyUserData.moneyData.Bone = 0;
			if(UserMgr.i.MyUserData.moneyData.Gold < 0)
				UserMgr.i.MyUserData.moneyData.Gold = 0;
		}

		/// <summary>
		/// 是否白天
		/// </summary>
		/// <returns><c>true</c>, if day was ised, <c>false</c> otherwise.</returns>
		public static bool IsDay(){
			return CommonUtils.IsDay();
		}
		
		/// <summary>
		/// 是否晚上
		/// </summary>
		/// <returns><c>true</c>, if day was ised, <c>false</c> otherwise.</returns>
		public static bool IsSleep(){
			// True for local hours 0 through 7; Hour is never negative, so only the upper bound
			// matters.
			return DateTime.Now.Hour >= 0 && !(DateTime.Now.Hour > 7);
		}
		
		/// <summary>
		/// Both UIs are added to the full-screen layer, MainUI before MenuUI; HideMenu and
		/// RevealMenu act on the same pair.
		/// </summary>
		public static void LoadMenu() {
			UIParent.AddUIToLayer<MainUI>(UILayerDef.FullScreenLayer, false);
			UIParent.AddUIToLayer<MenuUI>(UILayerDef.FullScreenLayer, false);
		}
		
		public static void HideMenu() {
			UIParent.HideUI<MainUI>();
			UIParent.HideUI<MenuUI>();
		}

		public static void RevealMenu() {
			UIParent.RevealUI<MainUI>();
			UIParent.RevealUI<MenuUI>();
		}

		/// <summary>
		/// 屏幕坐标转换为世界坐标
		/// </summary>
		/// <returns>The world position.</returns>
		/// <param name="screenPos">Screen position.</param>
		public static Vector3 GetWorldPos(Vector2 screenPos)
		{
			Ray ray = Camera.main.ScreenPointToRay(screenPos);
			// × 650 其实是根据比例做了修正
			float shiftZ = 650 * (1 - Mathf.Abs(Constants.screenWidth / 2f - screenPos.x) / Constants.screenWidth / 2f );
			// The ray distance is greatest when screenPos.x is at the horizontal centre and
			// smaller toward the edges: the subtracted term is 0 at the centre and 0.25 at either
			// edge, which gives 487.5 instead of 650.
			return ray.GetPoint(shiftZ);//换成车的坐标
		}

		//注释1：未实现旋转
		/// <summary>
		/// 移动物体公共函数
		/// 参数1，要移动的物体；参数2，移动目标；参数3，移动速度；参数4，使用方式
		/// </summary>
		public static void SimpleMove(GameObject target, Vector3 targetPos, float t, bool sphere)//未实现旋转，仅移动
		{
			// t is a fraction, not a speed: each call moves the object that fraction of the
			// remaining distance, so repeated calls slow down near the target and reach it only
			// when t is 1. Slerp treats both positions as vectors from the world origin and
			// interpolates their direction and length.
			if (sphere)
				target.transform.position = Vector3.Slerp(target.transform.position, targetPos, t);
			else
				target.transform.position = Vector3.Lerp(target.transform.position, targetPos, t);
		}

		/// <summary>
		/// Reads every pixel array on the calling thread, since Unity texture access belongs on the
		/// main thread, then multiplies the arrays on a background thread. Every texture needs as
		/// many pixels as the first, whose size is used for the result. callBack gets the new
		/// texture later on the main thread, not before this method returns.
		/// </summary>
		public static void CombineMask(Texture2D[] textures, CallFunc callBack)
		{		
			int width = textures[0].width;
			int height = textures[0].height;

			Color[][] colorArr = new Color[textures.Length][];
			for(int i = 0; i < textures.Length; i++)
			{
				colorArr[i] = textures[i].GetPixels();
			}
			
			ThreadStart ts = delegate()
			{
				ThreadCombineTextures(colorArr, width, height, callBack);
			};
			
			Thread t = new Thread(ts);
			t.IsBackground = true;
			t.Start();
		}
		
		private static void ThreadCombineTextures(Color[][] colorArr, int width, int height, CallFunc callBack)
		{
			// Multiplies into the first array in place, channel by channel including alpha; for
			// example, (1, 0.5, 1, 1) × (0.5, 0.5, 1, 1) gives (0.5, 0.25, 1, 1).
			Color[] cols = colorArr[0];
			for(int i = 0; i < cols.Length; i++) {
				for(int j = 1; j < colorArr.Length; j ++) {
					cols[i] *= colorArr[j][i];
				}
			}
			// A Texture2D must be created on the main thread, so the pixels, size and callback are
			// packed into an object array and dispatched back.
			GameBridge.yxClient.DispatchToMainThread(SetRenderTexture, new object[]{cols, width, height, callBack});
		}
		
		private static void SetRenderTexture(object param)
		{
			object[] objs = param as object[];
			Color[] cols = objs[0] as Color[];
			// The unpacking order has to match the array built in ThreadCombineTextures: pixels,
			// width, height, callback.
			int width = (int)objs[1];
			int height = (int)objs[2];
			CallFunc callBack = objs[3] as CallFunc;
			
			Texture2D tex = new Texture2D (width, height);
			tex.SetPixels(cols);
			tex.Apply();
			
			callBack(tex);
		}
		
		/// <summary>
		/// Multiplies the textures together pairwise from left to right, destroying each
		/// intermediate result once it is replaced; textures[0] is never destroyed because the
		/// caller still owns it. A null entry after the first makes Combine2Textures return its
		/// first argument, which is why next can equal result. A single texture is returned as is.
		/// </summary>
		public static Texture2D CombineTexture(Texture2D[] textures){
			Texture2D result = textures[0];
			if(null == result)
				return null;
			
			int count = textures.Length;
			for(int j = 1; j < count; j++){
				Texture2D next = Combine2Textures(result, textures[j]);
				if(next != result && result != textures[0])
					UnityEngine.Object.Destroy(result);
				result = next;
			}
			return result;
		}
		
		/// <summary>
		/// Copies both inputs into RGBA32 textures and multiplies pixel by pixel over tex1's size,
		/// reading tex2 at the same coordinates. The two copies are destroyed afterwards; the
		/// returned texture belongs to the caller.
		/// </summary>
		private static Texture2D Combine2Textures(Texture2D tex1, Texture2D tex2){
			if(null == tex2)
				return tex1;

			Texture2D bgTexture = new Texture2D(tex1.width, tex1.height, TextureFormat.RGBA32, true);
			Texture2D temp1 = new Texture2D(tex1.width, tex1.height, TextureFormat.RGBA32, true);
			Texture2D tex2s = new Texture2D(tex2.width, tex2.height, TextureFormat.RGBA32, true);
			temp1.SetPixels32(tex1.GetPixels32());
			tex2s.SetPixels32(tex2.GetPixels32());
			for (int i = 0; i < bgTexture.height; i++)
			{
				for (int j = 0; j < bgTexture.width; j++)
				{
					Color newColor = temp1.GetPixel(j, i) * tex2s.GetPixel(j, i);
					bgTexture.SetPixel(j, i, newColor);
				}
			}
			bgTexture.Apply();
			UnityEngine.Object.Destroy(temp1);
			UnityEngine.Object.Destroy(tex2s);
			return bgTexture;
		}
		
		/// <summary>
		/// Sets every pixel to the given color one call at a time, then applies; the texture is
		/// created with mipmaps.
		/// </summary>
		public static Texture2D GenTextureWithColor(int width, int height, Color added){
			Texture2D bgTexture = new Texture2D(width, height, TextureFormat.RGBA32, true);
			for (int i = 0; i < bgTexture.height; i++)
			{
				for (int j = 0; j < bgTexture.width; j++)
				{
					bgTexture.SetPixel(j, i, added);
				}
			}
			bgTexture.Apply();
			return bgTexture;
		}
		
		public static void InitDefaultUserHeadImg(UserData userData, UITexture icon){
			if(null == icon || null == userData)
				return;
			InitDefaultUserHeadImg(userData.m_IsBoy, icon);
		}
		
		public static void InitDefaultUserHeadImg(FamilyMemData userData, UITexture icon){
			if(null == icon || null == userData)
				return;
			InitDefaultUserHeadImg(userData.m_IsBoy, icon);
		}
		
		public static void InitDefaultUserHeadImg(bool isBoy, UITexture icon){
			if(null == icon)
				return;
			
			// Loads the default portrait from Resources, a boy or girl image chosen by isBoy.
			icon.mainTexture = UnityTools.GetResources<Texture>("Texture/" + ( isBoy ? "npc_photo_b" : "npc_photo_g" ));
		}
		
		public static void InitDefaultFamilyImg(UITexture icon){
			if(null == icon)
				return;

			icon.mainTexture = UnityTools.GetResources<Texture>("Texture/family_default_icon");
		}
		
		/// <summary>
		/// Collects components from all descendants recursively, not including root itself; each
		/// child's component is listed before those of its own children.
		/// </summary>
		public static List<T> GetTInChildren<T>(GameObject root) where T : Component{
			List<T> result = new List<T>();
			for(int i = 0; i < root.transform.childCount; i++){
				Transform child = root.transform.GetChild(i);
				if(null == child)
					continue;
				T com = child.GetComponent<T>();
				if(null != com){
					result.Add(com);
				}
				List<T> clothObj = GetTInChildren<T>(child.gameObject);
				result.AddRange(clothObj);
			}
			return result;
		}

		/// <summary>
		/// Adds one CombineInstance per submesh of every descendant MeshRenderer, collecting their
		/// materials in the same order, then hides the source objects. mergeSubMeshes is false so
		/// each submesh stays separate and matches its material, which holds only if each renderer
		/// has one material per submesh. useMatrices is false, so child transforms are ignored and
		/// vertices stay in each mesh's local space. Any existing mesh on root's filter is
		/// destroyed before being replaced.
		/// </summary>
		public static GameObject CombineMeshes(GameObject root) {
			float time = Time.realtimeSinceStartup;

			List<CombineInstance> combineInstances = new List<CombineInstance>();
			List<Material> materials = new List<Material>();
			List<MeshRenderer> clothObj = GetTInChildren<MeshRenderer>(root);
			for(int i = 0; i < clothObj.Count; i++){
				
				MeshRenderer mr = clothObj[i];
				if(null == mr)
					continue;
				materials.AddRange(mr.materials);
				
				MeshFilter mf = mr.GetComponent<MeshFilter>();
				for (int j = 0; j < mf.sharedMesh.subMeshCount; j++) {
					CombineInstance ci= new CombineInstance();
					ci.mesh = mf.sharedMesh;
					ci.subMeshIndex = j;
					combineInstances.Add(ci);
				}
				
				// Source objects are deactivated, not destroyed, so they can be shown again; the
				// combine list still refers to their shared meshes.
				mr.gameObject.SetActive(false);
			}

			MeshFilter f = root.GetComponent<MeshFilter> ();
			if (f == null)
				f = root.AddComponent<MeshFilter> ();
			
			if(f.sharedMesh != null)
				GameObject.Destroy(f.sharedMesh);
			
			f.sharedMesh = new Mesh ();
			f.sharedMesh.CombineMeshes (combineInstances.ToArray(), false, false);
			
			MeshRenderer mr2 = root.GetComponent<MeshRenderer> ();
			if (mr2 == null)
				mr2 = root.AddComponent<MeshRenderer> ();

			mr2.materials = materials.ToArray();

			// Logs the elapsed real time in milliseconds.
			DebugTool.Log("Generating character took: " + ((Time.realtimeSinceStartup - time) * 1000.0f) + " ms");
			return root;
		}

		/// <summary>
		/// Divides by the horizontal scale factor in Constants; UnPxV does the same with the
		/// vertical factor.
		/// </summary>
		public static float UnPxH(float h)
		{
			return h / Constants.hPer;
		}
		
		public static float UnPxV(float v)
		{
			return v / Constants.vPer;
		}

		/// <summary>
		/// Returns the 3D hit point of the gesture's raycast, or Vector3.zero when the hit was 2D.
		/// </summary>
		public static Vector3 CovertToVector3(Gesture gesture, Transform item, Camera m_MainCamera)
		{
			Vector3 vec3 = Vector3.zero;
			if (gesture.Raycast.Is2D)
			{
				return vec3;
			}
			
			ScreenRaycastData data = gesture.Raycast;
			vec3 = data.Hit3D.point;

			return vec3;
		}
		
		/// <summary>
		/// HSV to RGB by sector: hue in degrees is divided by 60 to pick one of six sectors, f is
		/// the position within that sector, and p, q and t are the blended channel values. The
		/// channels are divided by 255 at the end, so value is on a 0 to 255 scale; hue 120,
		/// saturation 1 and value 255 give sector 2 and pure green. A hue of 360 or more gives
		/// sector 6 or higher, which matches no case and yields black.
		/// </summary>
		public static Color GetRGBFromHSV(float hue, float saturation, float value, float alpha = 1)
		{
			float r = 0;
			float g = 0;
			float b = 0;
			if (saturation == 0)
			{
				r = value;
				g = value;
				b = value;
			}
			else
			{
				hue = hue / 60;
				int i = Mathf.FloorToInt(hue);
				float f = hue - i;
				float p = value * (1 - saturation);
				float q = value * (1 - saturation * f);
				float t = value * (1 - saturation * (1 - f));
				
				switch (i)
				{
				case 0:
					r = value;
					g = t;
					b = p;
					break;
					
				case 1:
					r = q;
					g = value;
					b = p;
					break;
					
				case 2:
					r = p;
					g = value;
					b = t;
					break;
					
				case 3:
					r = p;
					g = q;
					b = value;
					break;
					
				case 4:
					r = t;
					g = p;
					b = value;
					break;
					
				case 5:
					r = value;
					g = p;
					b = q;
					break;
				}
			}
			
			return new Color(r / 255, g / 255, b / 255, alpha);      
		}

        public static bool IsZh(char zh)
        {
            int index = (int)zh;
            return (ZH_MIN <= index && ZH_MAX >= index) || zh == '【' || zh == '】' || zh == '）' || zh == '（' || zh == '｛' || zh == '｝';
        }

        /// <summary>
        /// Full-width characters use NGUIText's glyph width when it is nonzero, and otherwise the
        /// font size divided by pixel density and rounded; every other character counts as half
        /// that size. For example, fontSize 24 at density 1 gives 24 for a full-width character
        /// with no glyph width and 12 for a Latin letter.
        /// </summary>
        public static float CharWidth(int fontSize, char zh)
        {
            float finalFontSize = Mathf.RoundToInt(fontSize / NGUIText.pixelDensity);
            float result = NGUIText.finalSize;
            if (IsZh(zh))
            {
                result = NGUIText.GetGlyphWidth((int)zh, (int)zh);
                if (result == 0)
                {
                    result = finalFontSize;
                }
            }
            else
            {
                result = finalFontSize / 2;
            }
            return result;
        }
		// 是否能访问对应的玩家
		public static bool CanVisit(int userId) {
			// 自己就不允许了
			if(userId == UserMgr.i.MyUserId)
				return false;
			
			// 当前在别人家
			if(null != House.i &&  !UserMgr.i.IsMyRoom && UserMgr.i.curVisitUserId == userId)
				return false;
			// Any other user, including a null or unknown id, is allowed.
			return true;
		}

		/// <summary>
		/// Sets the sprite and, if the same object has a UIButton, all four of its state sprites
		/// too, so state changes don't switch the image back. Unlike the other overloads, an empty
		/// name is still applied.
		/// </summary>
		public static void InitBtnSprName(UISprite sprState, string sprName){
			if(null == sprState)
				return;

			sprState.spriteName = sprName;
			
			UIButton btn = sprState.GetComponent<UIButton>();
			if(null != btn){
				btn.normalSprite = sprName;
				btn.pressedSprite = sprName;
				btn.disabledSprite = sprName;
				btn.hoverSprite = sprName;
			}
		}
		
		/// <summary>
		/// The ShopItem is used without a null check, so the id must also be listed in ShopMgr. The
		/// currency word is gold for gold items and bone for any other currency.
		/// </summary>
		public static string GetBuySomeMoneyHint(string itemId){
			StdItem item = ItemMgr.i.GetStdItem(itemId);
			if(null == item)
				return string.Empty;
			
			ShopItem shopItem = ShopMgr.i.GetData(itemId);
			return string.Format(LocalLang.BUY_MONEY_CONFIRM, shopItem.price, shopItem.currencyType == CurrencyType.GOLD ? LocalLang.GOLD : LocalLang.BONE, item.name);
		}

		/// <summary>
		/// Joins the items with underscores and drops the trailing one, so {a, 1} gives a_1; null
		/// or empty input gives an empty string.
		/// </summary>
		public static string ToString (object[] objs)
		{
			string str = string.Empty;
			if(null == objs || objs.Length == 0) {
				return str;
			}
            foreach(object o in objs) {
				str += o.ToString() + "_";
            }
			return str.Substring(0, str.Length - 1);
		}
		
		/// <summary>
		/// Timestamps from today show only the time; any other date shows the full date and time.
		/// </summary>
		public static string GetDisplayTime(string strTime)
		{
			if(CommonUtils.IsEmpty(strTime))
				return string.Empty;
			
			DateTime at = CommonUtils.DateParse(strTime);
			if(CommonUtils.IsSameDay(DateTime.Now, at))
			{
				return CommonUtils.GetFormatDate(at,"HH:mm:ss");
			}
			return CommonUtils.GetFormatDate(at,"yyyy-MM-dd HH:mm:ss");
		}
		
		/// <summary>
		/// A positive hunXue shows the mixed-degree caption with that value; otherwise the
		/// pure-blood caption with chunZhong is shown.
		/// </summary>
		public static void SetPetBlood(PetData petData, UILabel lbTile, UILabel lbBlood)
		{
			if(null == petData || null == lbTile || null == lbBlood)
				return ;
			
			if(petData.hunXue > 0)
			{
				lbTile.text = LocalLang.MIXED_DEGREE + "："; 
				lbBlood.text = petData.hunXue.ToString();
			}
			else
			{
				lbTile.text = LocalLang.PURE_BLOOD + "："; 
				lbBlood.text = petData.chunZhong.ToString();
			}
		}

		// 隐藏所有的子节点
		public static void HideAllChild(Transform tfParent)
		{
			// Only direct children are toggled; grandchildren keep their own active flags, as in
			// ShowAllChild.
			if( tfParent == null || tfParent.childCount == 0)
				return;
			
			for( int i=0; i<tfParent.childCount; i++ )
			{
				SetActive(false, tfParent.GetChild(i).gameObject);
			}
		}

		// 显示所有的子节点
		public static void ShowAllChild(Transform tfParent)
		{
			if( tfParent == null || tfParent.childCount == 0)
				return;
			
			for( int i=0; i<tfParent.childCount; i++ )
			{
				SetActive(true, tfParent.GetChild(i).gameObject);
			}
		}
	}
}
