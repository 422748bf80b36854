/*
 * Plain list-item record holding home and pet data, vote count, application number, clothes
 * string, rank, update time and a vote-info flag.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.UI;


public class BeautyData : YxWrapItemData
{
	public HomeInfoData m_data;
	public PetData m_petdata;
	
    public int m_nVote;
    public int m_nApplyNO;
    public string m_Clothes;
    public int rankId;
    public string updateTime;
	
	
	public bool isVoteInfo;
	
}
