/*
 * Keeps language, sound, music, per-level stars and best money in PlayerPrefs. These are loaded
 * once, when the lazily created shared instance is built. Every setter and score change rewrites
 * all keys and calls PlayerPrefs.Save, so the two score lists stay matched by index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Definitions
{
	[System.Serializable]
	public class InventoryObj
	{
		public InventoryObj(){}
	}
}

//Preferencias del jugador: idioma, sonido, música y puntajes, guardadas en PlayerPrefs
public class UserPrefs
{
	private static UserPrefs _instance;

	private int _langType;	//0 English, 1 Spanish
	private bool _sound;
	private bool _music;

	public List<int> scores;	//estrellas por nivel
	public List<int> scoresMoney;	//mejor dinero por nivel

	public static UserPrefs instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new UserPrefs();
			}
			return _instance;
		}
	}

	public UserPrefs()
	{
		_langType = PlayerPrefs.GetInt("langType", 1);
		_sound = PlayerPrefs.GetInt("sound", 1) == 1;
		_music = PlayerPrefs.GetInt("music", 1) == 1;
		scores = LoadList("scores");
		scoresMoney = LoadList("scoresMoney");
	}

	public int langType
	{
		get { return _langType; }
		set { _langType = value; Save(); }
	}

	public bool sound
	{
		get { return _sound; }
		set { _sound = value; Save(); }
	}

	public bool music
	{
		get { return _music; }
		set { _music = value; Save(); }
	}

	/// <summary>
	/// Level 0 is always open. Level n opens once n scores are stored; for example, level 2 needs
	/// entries at indexes 0 and 1.
	/// </summary>
	public bool CanPlayLevel(int level)
	{
		return level == 0 || scores.Count >= level;
	}

	/// <summary>
	/// Overwrites the entry at that index if one exists, otherwise appends. A level past the end
	/// lands at the next free index.
	/// </summary>
	public void SaveScore(int level, int stars, int money)
	{
		if (level < scores.Count)
		{
			scores[level] = stars;
			scoresMoney[level] = money;
		}
		else
		{
			scores.Add(stars);
			scoresMoney.Add(money);
		}
		Save();
	}

	public void CleanScores()
	{
		scores.Clear();
		scoresMoney.Clear();
		Save();
	}

	public int getStartMoney(int level)
	{
		return scoresMoney[level];
	}

	/// <summary>
	/// Parses a comma-joined list of ints as written by Save. A missing key gives an empty list,
	/// and a non-numeric entry makes int.Parse throw.
	/// </summary>
	private List<int> LoadList(string key)
	{
		List<int> list = new List<int>();
		foreach (string s in PlayerPrefs.GetString(key, "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			list.Add(int.Parse(s));
		}
		return list;
	}

	private void Save()
	{
		PlayerPrefs.SetInt("langType", _langType);
		PlayerPrefs.SetInt("sound", _sound ? 1 : 0);
		PlayerPrefs.SetInt("music", _music ? 1 : 0);
		PlayerPrefs.SetString("scores", string.Join(",", scores.ToArray()));
		PlayerPrefs.SetString("scoresMoney", string.Join(",", scoresMoney.ToArray()));
		PlayerPrefs.Save();
	}
}
