/*
 * Shows the level list for one package or for the tutorial. OnEnterScene reads the string
 * parameter: "tutorial" picks the tutorial content and tutorial table entry 0, and any other value
 * is parsed as a package index. SetPackageWidget collects a LevelWidget from each child of that
 * content. The Invalidate methods initialize each widget with its index. A click on an unlocked
 * level opens PlayScene, and OnLeaveScene empties the list and hides the content.
 */
using UnityEngine;
using System.Collections.Generic;

using PriveLio;
using PriveLio.Unity.baseutility;
using PriveLio.Diagnostics;
using PriveLio.Unity.extensions;
using System;
using JsonFx.Json;

public class LevelSceneHandler : MonoBehaviour, IHandlerBase, IGameScene
{
		[SerializeField] private Camera cam;
		[SerializeField] private GameObject curtain;

		public tk2dTextMesh title;
		public tk2dTextMesh starCount;
		public GameObject levelContent;
		public GameObject tutorialLevelContent;

		private List<LevelWidget> levelWidgetList;

		private int SelectedPackageId;

		private GameObject content;

		private void SetPackageWidget (bool isTutorial)
		{
				if (isTutorial) {
						content = tutorialLevelContent;
				} else {
						content = levelContent;
				}
				content.SetActive (true);
				Debugger.Assert (content != null);
		
				// Widgets are appended; OnLeaveScene sets the list to null, so each visit builds
				// it again.
				if (levelWidgetList == null) {
						levelWidgetList = new List<LevelWidget> ();
				}
		
				LevelWidget widget;
				for (int i = 0; i < content.transform.childCount; i++) {
						widget = content.transform.GetChild (i).GetComponent<LevelWidget> ();
						Debugger.Assert (widget != null);
						levelWidgetList.Add (widget);
				} 
		
		}

		private void InvalidateWidget ()
		{
				for (int i = 0; i < levelWidgetList.Count; i++) {		
						// Each widget's level index is its child position under the content
						// object.
						levelWidgetList [i].Init (gameObject, i, SelectedPackageId, false);
				}
		
				title.text = string.Format ("{0}", DataContainer<Data.Root>.Data.PackageTables [SelectedPackageId].displayName);
		}

		private void InvalidateWidgetForTutorial ()
		{
				for (int i = 0; i < levelWidgetList.Count; i++) {
						levelWidgetList [i].Init (gameObject, i, SelectedPackageId, true);
				}
				title.text = string.Format ("{0}", DataContainer<Data.Root>.Data.TutorialTables [SelectedPackageId].displayName);
		}

		#region IGame implements

		public void DoDataExchange ()
		{
		}

		public void OnEnterScene (object param)
		{
				Debugger.Assert (param != null);
				Debugger.Assert (title != null);
				Debugger.Assert (starCount != null);

				starCount.text = string.Format ("{0}", GameData.GetTotalStarCount ());

				// The cast requires a string. A value such as "3" selects package 3, and a
				// non-numeric value makes int.Parse throw.
				string myParam = (string)param;
				bool isTutorial = myParam.Equals ("tutorial");
		
				SetPackageWidget (isTutorial);

				if (isTutorial) {
						SelectedPackageId = 0;
						InvalidateWidgetForTutorial ();
				} else {
						SelectedPackageId = int.Parse (myParam);
						InvalidateWidget ();
				}
		}
	
		public void OnLeaveScene ()
		{
				if (levelWidgetList != null) {
						levelWidgetList.Clear ();
						levelWidgetList = null;
				}
		
				if (content != null) {
						content.SetActive (false);
				}
		}
		#endregion

		#region UI Event
		void OnClick (tk2dUIItem item)
		{
				string name = item.gameObject.name;
		
				// There is no return here, so the click sound below still plays for the back
				// button.
				if (name.Equals ("backBtn")) {
						Scene.ChangeTo ("PackageScene", false);
				}		

				BMSoundHelper.Play ("btn_click", false, 1f);
				if (name.Equals ("level")) {
						LevelWidget widget = item.GetComponent<LevelWidget> ();		
						if (widget == null) {	
								return;
						}
						if (widget.IsLock) {
								return;
						}
						
						// PlayScene receives a two-item array: the level info, then the tutorial
						// flag.
						object[] param = { widget.GetLevelInfo (), widget.IsTutorial };
						Scene.ChangeTo ("PlayScene", param);
						BMSoundHelper.Play ("btn_click", false, 1f);
				}
		}

		void OnEscape ()
		{
				Scene.ChangeTo ("PackageScene", false);
		}
		#endregion
}
