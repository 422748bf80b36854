/*
 * Holds one broad jump ranking row and orders rows by score, highest first, so sorting a list of
 * rows puts the best score at the front.
 */
using System;
using Com.Zalsafen.Common.UI;

public class BroadJumpInfoData : YxWrapItemData, IComparable
{
	public int rank;
	public UserData userData;
	public float score;

	public BroadJumpInfoData ()
	{
	}

	public int Compare(object l, object r)
	{
		BroadJumpInfoData left = l as BroadJumpInfoData;
		BroadJumpInfoData right = r as BroadJumpInfoData;
		
		if(left == null && right == null)
		{
			return 0;
		}
		// A null entry sorts ahead of a non-null one, and equal scores return 0.
		if(left != null && right == null)
		{
			return 1;
		}
		if(left == null && right != null)
		{
			return -1;
		}

		if(left.score > right.score)
		{
			return -1;
		}
		else if(left.score == right.score)
		{
			return 0;
		}
		else
		{
			return 1;
		}
	}

	public int CompareTo(object other)
	{
		return Compare (this, other);
	}
}
