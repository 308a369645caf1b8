/*
 * Collects tab and function string IDs for newly opened features and renders them into the
 * InfoText labels, one label per entry. Entries build up through AddNewFunc until CombineText
 * runs, and disabling the object clears them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class UILevelAccountWindowSub : MonoBehaviour
{
	public class ActiveInfo
	{
		public int TabID;
		/// <summary>
		/// A value of -1 means the line shows only the tab text.
		/// </summary>
		public int FuncID;
	}

	public List<ActiveInfo> Infos = new List<ActiveInfo>();
	public Text[] InfoText;
	App.Localize Lang;
	bool initialized;

	public void Initialize()
	{
		Lang = App.Instance.Lang;
		Array.ForEach(InfoText, t => t.gameObject.SetActive(false));
		initialized = true;
	}

	public void AddNewFunc(int tabID, int funcID)
	{
		Infos.Add(new ActiveInfo { TabID = tabID, FuncID = funcID });
	}

	public void CombineText()
	{
		if (!initialized)
			Initialize();

		if (Infos.Count == 0)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);

		var tabFormat = Lang.Word(80000003);
		var funcFormat = Lang.Word(80000004);

		// Entry i goes to InfoText[i], so there must be no more entries than labels, or the
		// indexing throws.
		for (var i = 0; i < Infos.Count; i++)
		{
			var tabStr = string.Format(tabFormat, Lang.Word(Infos[i].TabID));

			if (Infos[i].FuncID != -1)
			{
				var funcStr = string.Format(funcFormat, Lang.Word(Infos[i].FuncID));
				InfoText[i].text = string.Format("{0} >> {1}", tabStr, funcStr);
			}
			else
			{
				InfoText[i].text = tabStr;
			}

			InfoText[i].gameObject.SetActive(true);
		}
	}

	void OnDisable()
	{
		Infos.Clear();
		Array.ForEach(InfoText, t => t.gameObject.SetActive(false));
	}
}
