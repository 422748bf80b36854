/*
 * One leaderboard row parsed from a Hashtable, where type picks which single score is read,
 * written and shown: 1 uses user_level, 2 game_money, 3 user_popu and 4 user_care. Parese and
 * ToTable share the same keys, so ToTable output parses back to the same row. GetValues turns the
 * row into four display strings.
 */
using System.Collections;

using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;

public class PhbData : YxWrapItemData
{

	public int rank;
	public int userId;
	public int platId;

	public string nickName;

	public int level;

	public int poup;

	public int care;

	public int coin;

	public int type;

	public PhbData(){}


	public void Parese(Hashtable tab, int type){
		
		if (null == tab) {
			return;
		}

		// Parese never sets rank, so it stays 0 unless assigned elsewhere.
		this.type = type;
		userId = CommonUtils.GetVal<int> (tab, "user_id");
		platId = CommonUtils.GetVal<int> (tab, "plate");
		
		nickName = CommonUtils.GetVal<string> (tab, "nick_name");
		nickName = CommonUtils.Base64Decode (nickName);
		switch (type) {
			case 1:
				level = CommonUtils.GetVal<int> (tab, "user_level");

				break;
			case 2:
				coin = CommonUtils.GetVal<int> (tab, "game_money");
				break;
			case 3:
				poup = CommonUtils.GetVal<int> (tab, "user_popu");
				break;
			case 4:
				care = CommonUtils.GetVal<int> (tab, "user_care");
				break;
		}
	}

    /// <summary>
    /// rank is not written, so it does not survive a round trip through Parese.
    /// </summary>
    public Hashtable ToTable() {
        Hashtable tab = new Hashtable();
        tab["user_id"] = userId;
        tab["plate"] = platId;
        tab["nick_name"] = CommonUtils.Base64Encode(nickName);
        switch (type) {
            case 1:
                tab["user_level"] = level;
                break;
            case 2:
                tab["game_money"] = coin;
                break;
            case 3:
                tab["user_popu"] = poup;
                break;
            case 4:
                tab["user_care"] = care;
                break;
        }
        return tab;
    }

	public string[] GetValues () {
		// Columns are rank, platform id, nickname and score; a type outside 1–4 leaves the fourth
		// entry null.
		string[] ss = new string[4];

		ss [0] = rank.ToString ();
		ss [1] = platId.ToString ();
		ss [2] = nickName;
		switch (type) {
			case 1:
				ss [3] = level.ToString ();
				break;
			case 2:
				ss [3] =  coin.ToString();
				break;
			case 3:
				ss [3] = poup.ToString ();
				break;
			case 4:
				ss [3] =  care.ToString();
				break;
		}

		return ss;
	}

}
