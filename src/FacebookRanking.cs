using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Tracks the local player's live score against a friends ranking keyed by player id, and keeps the
/// next player to beat.
/// </summary>
public class FacebookRanking
{
	private string myId;
	private int tempScore;
	private int _scoreToBeat;
	private bool imFirst;

	public int scoreToBeat { get { return _scoreToBeat; } }

	private Dictionary<string, FacebookPlayer> _ranking;

	private FacebookPlayer playerToBeat;
	/// <summary>
	/// Requires playerToBeat to be set, which the constructor or SetNewRanking does.
	/// </summary>
	public Texture2D faceToBeat { get { return playerToBeat.photo; } }

	private List<FacebookPlayer> reversedList;

	public Dictionary<string, FacebookPlayer> ranking { get { return _ranking; } }

	public void SetNewRanking(Dictionary<string, FacebookPlayer> ranking)
	{
		_ranking = ranking;
		playerToBeat = GetNextPlayerByScore();

	}

	public FacebookRanking(string myId, Dictionary<string, FacebookPlayer> ranking)
	{
		this.myId = myId;
		_ranking = ranking;
		playerToBeat = GetNextPlayerByScore();
	}

	public FacebookPlayer GetMe()
	{
		return _ranking[myId];
	}


	
	/// <summary>
	/// Only players other than myId with a score at or above tempScore qualify. With none, id stays
	/// myId and the player's own entry is returned, or null when the ranking has no entry for myId.
	/// </summary>
	public FacebookPlayer GetNextPlayerByScore()
	{
		string id = myId;
		int scoreToBeat = 0;
		foreach (KeyValuePair<string, FacebookPlayer> keyPair in _ranking)
		{
			if (keyPair.Value.score < tempScore)
			{
				continue;
			}
			else
			{
				if (keyPair.Key.Equals(myId))
				{
					continue;
				}
				else
				{
					if ((keyPair.Value.score < scoreToBeat) && (keyPair.Value.score >= tempScore))
					{
						id = keyPair.Key;
						scoreToBeat = keyPair.Value.score;
						Debug.Log("candidate2 found " + keyPair.Value.name + " with " + keyPair.Value.score);
					}
					else if (id.Equals(myId))
					{
						id = keyPair.Key;
						scoreToBeat = keyPair.Value.score;
						Debug.Log("candidate found " + keyPair.Value.name + " with " + keyPair.Value.score);
					}
				}
			}
		}
		if(_ranking.ContainsKey(id))
		{
			Debug.Log("Player to beat: " + _ranking[id].name + " with " + _ranking[id].score + " points.");
			_scoreToBeat = _ranking[id].score;
			return _ranking[id];
		}
		else
		{
			return null;
		}
	}

	public int GetNumberOfPlayers()
	{
		return _ranking.Count;
	}

	/// <summary>
	/// Picks a new target only once points pass the current score to beat. With 120 to beat, 121
	/// picks a new target and returns true, or false with nobody left; 120 returns false.
	/// </summary>
	public bool UpdateMyScore(int points)
	{
		tempScore = points;

		if (tempScore > _scoreToBeat)
		{
			playerToBeat = GetNextPlayerByScore();
			return playerToBeat != null;
		}
		return false;
	}


}
