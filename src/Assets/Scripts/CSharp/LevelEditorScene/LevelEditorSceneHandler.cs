/*
 * Runs a level editor. On entry it fills a scrollable palette and lays out a width-by-height grid
 * of editor tiles. A palette click picks the current type and a ball flag. A grid click then
 * either retypes that tile or adds a ball, at most two, at the coordinates parsed from the tile's
 * name; clicking a ball removes it. The OnGUI buttons switch between editing and playing by
 * turning the grid into JSON for BoardManager, open the resize window, and write the board or the
 * recorded inputs to text files.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Linq;

using JsonFx.Json;
using System.IO;
using PriveLio.Diagnostics;

public class LevelEditorSceneHandler : MonoBehaviour, IHandlerBase, IGameScene
{
		[SerializeField] private Camera cam;
		[SerializeField] private GameObject curtain;
		public tk2dUIScrollableArea scrollableArea;

		public GameObject eTilego;

		public GameObject makeboardWnd;
		public tk2dTextMesh widthTextMesh;
		public tk2dTextMesh heightTextMesh;
		public tk2dTextMesh text;

		/// <summary>
		/// Update reacts to clicks only in EDITOR; the Change Mode button and the resize confirm
		/// switch the value.
		/// </summary>
		private MODE editorMode;
		/// <summary>
		/// Set by OnClickMenuTile and read as a ball type when selectedIsBall is true, otherwise as
		/// a tile type.
		/// </summary>
		private int selectedTileType; // 0 == normal, 1 == static ....
		private bool selectedIsBall;

		public GameObject goBoard;
		public GameObject goEditorBoard;
		public Transform tileParent;
		public Transform ballParent;

		private RaycastHit hit;
		private Ray ray;

		/// <summary>
		/// An empty name makes both file writers log and return without writing.
		/// </summary>
		public string FileName = string.Empty;
		/// <summary>
		/// The resize buttons keep both counts within 4 to 8, and the grid is rebuilt with them
		/// only on confirm.
		/// </summary>
		public int widthCount = 4;
		public int heightCount = 4;

		public void DoDataExchange ()
		{
		}

		#region IGame implements

		public void OnEnterScene (object param)
		{
				editorMode = MODE.EDITOR;				
				widthTextMesh.text = widthCount.ToString ();
				heightTextMesh.text = heightCount.ToString ();
				CreateMenuTile ();
				CreateBoardTile ();
		}

		public void OnLeaveScene ()
		{
		}

		#endregion


		// Update is called once per frame
		void Update ()
		{
				if (editorMode == MODE.PLAY) { // 보드판에 배치된 것으로 문제 풀기 모드 
						
				} else if (editorMode == MODE.EDITOR) { // 문제마들기 배치모드 
						// Acts on button release, and only when the camera ray hits a collider.
						if (Input.GetMouseButtonUp (0)) {
								ray = cam.ScreenPointToRay (Input.mousePosition);
								if (Physics.Raycast (ray, out hit)) {
										InputProcess (hit.collider.gameObject);
								}
						}
				}
		}


		// 에디터 보드판 클리어 
		private void ClearBoardTile ()
		{
				// Unity's Destroy takes effect at the end of the frame, so childCount does not
				// shrink during these loops and indexing by i reaches every child.
				for (int i = 0; i < ballParent.childCount; i++) {
						Destroy (ballParent.GetChild (i).gameObject);
				}

				for (int i = 0; i < tileParent.childCount; i++) {
						Destroy (tileParent.GetChild (i).gameObject);
				}

		}
			
		// 에디터 보드판 생성 
		private void CreateBoardTile ()
		{
				GameObject eTile = null;
				editorTile editTile = null;
				tk2dUIItem tkui = null;
				int x = 0;
				int y = 0;
			
				// Tiles are laid out column by column: with heightCount 5, i = 7 gives x = 1 and y
				// = 2; a 4 by 5 board makes 20 tiles.
				for (int i = 0; i < widthCount * heightCount; i++) {
						x = i / heightCount;
						y = i % heightCount;

						eTile = Instantiate (eTilego, new Vector3 (0, 0, 0), Quaternion.identity)as GameObject;

						eTile.transform.parent = tileParent;
						eTile.transform.localPosition = BoardManager.Instance.CalcPos (x, y, 0f, widthCount, heightCount);
						eTile.transform.localScale = BoardManager.Instance.CalcScale (widthCount, heightCount);
						// OnClickEditorTile splits this "x,y" name to find where to place a ball.
						eTile.name = string.Format ("{0},{1}", x, y);

						editTile = eTile.GetComponent<editorTile> ();
						editTile.SetPos (x, y);

						// Every new grid tile starts as type 0 and not a ball.
						editTile.SetType (0, false);
						tkui = eTile.GetComponent<tk2dUIItem> ();
						// Clicks reach this object by SendMessage under the method name given
						// below.
						tkui.sendMessageTarget = gameObject;
						tkui.SendMessageOnClickMethodName = string.Format ("OnClickEditorTile");
				}		
		}

		// 에디터 보드에 공만들기 
		private void CreateBall (int x, int y)
		{
				// The cap counts children of ballParent, so a ball destroyed this frame still
				// counts until the frame ends.
				if (ballParent.childCount >= 2) {
						return;
				}
				GameObject eTile = null;
				editorTile editTile = null;
				tk2dUIItem tkui = null;
				eTile = Instantiate (eTilego, new Vector3 (0, 0, -1), Quaternion.identity)as GameObject;
				eTile.transform.parent = ballParent;
				eTile.transform.localPosition = BoardManager.Instance.CalcPos (x, y, -1, widthCount, heightCount);
				eTile.transform.localScale = BoardManager.Instance.CalcScale (widthCount, heightCount);
				eTile.name = string.Format ("ball");

				editTile = eTile.GetComponent<editorTile> ();
				editTile.SetPos (x, y);
				editTile.SetType (selectedTileType, true);
				tkui = eTile.GetComponent<tk2dUIItem> ();
				tkui.sendMessageTarget = gameObject;
				tkui.SendMessageOnClickMethodName = string.Format ("OnClickBall");
		}

		// 에디터 보드의 포커스용 배치보드 생성 
		private void CreateMenuTile ()
		{
				Transform content = scrollableArea.contentContainer.transform;
				GameObject eTile;
				editorTile editTile;
				tk2dUIItem tkui;
				// Entries are spaced 2.5 units apart along x, starting at cnt 1: the first sits at
				// 2.5, the second at 5.0.
				float height = 2.5f;
				int cnt = 1;
		
				// Two entries flagged as balls, with types 0 and 1.
				for (int i = 0; i < 2; i++) {

						eTile = Instantiate (eTilego, new Vector3 (0, 0, 0), Quaternion.identity)as GameObject;

						eTile.transform.parent = content;
						eTile.transform.localPosition = new Vector3 (height * cnt, 0, -1);
						eTile.name = string.Format ("editorTile");

						editTile = eTile.GetComponent<editorTile> ();
						editTile.SetType (i, true);
						tkui = eTile.GetComponent<tk2dUIItem> ();
						tkui.sendMessageTarget = gameObject;
						tkui.SendMessageOnClickMethodName = string.Format ("OnClickMenuTile");
						cnt++;
				}		
		

				// One entry flagged as non-ball for each index below BALLTYPE.COUNT, skipping
				// GRANDMOTHER_BALL.
				for (int i = 0; i < (int)BALLTYPE.COUNT; i++) { // ball은 목록에서 제외 
						if (i == (int)BALLTYPE.GRANDMOTHER_BALL) {
								continue;
						}
						eTile = Instantiate (eTilego, new Vector3 (0, 0, 0), Quaternion.identity)as GameObject;
						eTile.transform.parent = content;
						eTile.transform.localPosition = new Vector3 (height * cnt, 0, -1);
						eTile.name = string.Format ("editorTile");

						editTile = eTile.GetComponent<editorTile> ();
						editTile.SetType (i, false);
						tkui = eTile.GetComponent<tk2dUIItem> ();
						tkui.sendMessageTarget = gameObject;
						tkui.SendMessageOnClickMethodName = string.Format ("OnClickMenuTile");
						cnt++;
				}		
		
				scrollableArea.CalculateContentAndVisibleLength (height, 0);	
		}

		// 보드판 input
		void InputProcess (GameObject obj)
		{
				// Acts only when the hit object's name contains "tile" (case-sensitive) and a ball
				// is selected. It refuses once BoardManager already holds COMMON.BALLNUM balls.
				ITile tileInfo = obj.GetComponentInChildren<ITile> ();
				if (obj.name.Contains ("tile")) {
						if (selectedIsBall) {
								if (BoardManager.Instance.GetBalls != null && BoardManager.Instance.GetBalls.Count >= (int)COMMON.BALLNUM) {
										Debug.Log (" Already Ball Count : 2 !!!!!!!!!! ");
										return;
								}
								BoardManager.Instance.ChangeBallInfo (tileInfo.GetX, tileInfo.GetY, (BALLTYPE)selectedTileType);
						}
				}
		
		}

		/// <summary>
		/// The relative folder and extension give paths like startPath + FileName + ".txt".
		/// </summary>
		const string startPath = "Assets/Resources/square_level/";
		const string extension = ".txt";

		private void WriteBoardToJson ()
		{
				// Saves BoardManager's current board, not the editor grid. Each ball is stored
				// with its start position and original type, and each tile with its position and
				// original type.
				if (BoardManager.Instance.GetBalls == null) {
						Debug.Log (" ball count is 0 ");
						return;
				}

				string path = string.Format ("{0}{1}{2}", startPath, FileName, extension);

				// An existing file is never overwritten; both this case and an empty FileName log
				// the same message.
				if (File.Exists (path) || string.IsNullOrEmpty (FileName)) {
						Debug.Log ("Already exists file : " + FileName);
				
						return;
				}
	
				// Resulting shape:
				// {"cellSizex":w,"cellSizey":h,"balls":[{"x","y","type"}...],"pieces":[{"x","y","type"}...]}.
				Dictionary<string, object> list = new Dictionary<string, object> ();
				list.Add ("cellSizex", widthCount);
				list.Add ("cellSizey", heightCount);
		
				// ball 
				List<object> balls = new List<object> ();
				for (int i = 0; i < BoardManager.Instance.GetBalls.Count; i++) {
						Dictionary<string, object> sub = new Dictionary<string, object> ();
						sub.Add ("x", BoardManager.Instance.GetBalls [i].StartX);
						sub.Add ("y", BoardManager.Instance.GetBalls [i].StartY);
						sub.Add ("type", (int)BoardManager.Instance.GetBalls [i].GetOriginalBallType);
						balls.Add (sub);					
				}	
		
				list.Add ("balls", balls);

				// pieces
				List<object> pieces = new List<object> ();
				for (int i = 0; i < BoardManager.Instance.GetTileList.Count; i++) {
						Dictionary<string, object> sub = new Dictionary<string, object> ();
						sub.Add ("x", BoardManager.Instance.GetTileList [i].GetX);
						sub.Add ("y", BoardManager.Instance.GetTileList [i].GetY);
						sub.Add ("type", (int)BoardManager.Instance.GetTileList [i].GetOriginalTileType);
						pieces.Add (sub);
				}	
		
		
				list.Add ("pieces", pieces);

				string buff = JsonFx.Json.JsonWriter.Serialize (list);

				StreamWriter sw = File.CreateText (path);
				sw.WriteLine (buff);
				sw.Close ();

				Debug.Log ("Create File : \n" + buff);
		}

		// test
		private string MakeBoardInfo ()
		{
				// Builds the same JSON shape from the editor objects. Balls come from ballParent
				// children and their own x, y and type.
				Dictionary<string, object> list = new Dictionary<string, object> ();
				list.Add ("cellSizex", widthCount);
				list.Add ("cellSizey", heightCount);
		
				// ball 
				List<object> balls = new List<object> ();
				editorTile editTile = null;
				for (int i = 0; i < ballParent.childCount; i++) {
						Dictionary<string, object> sub = new Dictionary<string, object> ();
						// have one click for this version
						editTile = ballParent.GetChild (i).GetComponent<editorTile> ();
						sub.Add ("x", editTile.x);
						sub.Add ("y", editTile.y);
						sub.Add ("type", editTile.GetTileType);
						balls.Add (sub);					
				}	
		
				list.Add ("balls", balls);
		
				// pieces
				List<object> pieces = new List<object> ();
				editorTile editTile2 = null;
				for (int i = 0; i < tileParent.childCount; i++) {
						Dictionary<string, object> sub = new Dictionary<string, object> ();

						// Piece coordinates are rebuilt from child order with the same
						// column-by-column mapping as CreateBoardTile, so children must stay in
						// creation order.
						sub.Add ("x", i / heightCount);
						sub.Add ("y", i % heightCount);
						editTile2 = tileParent.GetChild (i).GetComponent<editorTile> ();
						sub.Add ("type", editTile2.GetTileType);
						pieces.Add (sub);
				}	
		
		
				list.Add ("pieces", pieces);

				string buff = JsonFx.Json.JsonWriter.Serialize (list);
				return buff;
		}

		// 타일에 대한 정보 저장
		private void WriteInputToJson ()
		{
				// Writes {"solve":[...]} with BoardManager's recorded directions in order, to
				// FileName + "_solve.txt".
				string path2 = string.Format ("{0}{1}_solve{2}", startPath, FileName, extension);
		
				if (File.Exists (path2) || string.IsNullOrEmpty (FileName)) {
						Debug.Log ("Already exists file : " + FileName);
				
						return;
				}

				Dictionary<string, object> balls = new Dictionary<string, object> ();
				List<FLIPDIRECTION> ins = new List<FLIPDIRECTION> ();
				for (int i = 0; i < BoardManager.Instance.GetInputList.Count; i++) {
						ins.Add (BoardManager.Instance.GetInputList [i].dir);
				}

				balls.Add ("solve", ins);
		
				string buff = JsonFx.Json.JsonWriter.Serialize (balls);
				StreamWriter sw = File.CreateText (path2);
				sw.WriteLine (buff);
				sw.Close ();

				Debug.Log ("Create solve File : " + buff);
		}
	
		#region click Event
		void OnClickMenuTile (tk2dUIItem item) // 에디터 용 타일을 선택하는 함수.
		{
				editorTile tileInfo = item.gameObject.GetComponent<editorTile> ();
		
				// A missing editorTile leaves the selection unchanged, and the assert below then
				// reports it.
				if (tileInfo != null) {
						selectedTileType = tileInfo.GetTileType;
						selectedIsBall = tileInfo.IsBall;
				}		
				Debugger.Assert (tileInfo != null);
		}

		void OnClickEditorTile (tk2dUIItem item) // 에디터 보드판의 각각 위치
		{
				editorTile tileInfo = item.gameObject.GetComponent<editorTile> ();
				if (tileInfo != null) {
						if (selectedIsBall) {
								// A name "2,3" gives x = 2 and y = 3.
								string[] buff = tileInfo.gameObject.name.Split (',');
								int x = int.Parse (buff [0]);
								int y = int.Parse (buff [1]);
								CreateBall (x, y);		
						} else {
								// Grid tiles are retyped in place and never marked as balls.
								tileInfo.SetType (selectedTileType, false);
								
						}
				}
		}

		void OnClickBall (tk2dUIItem item)
		{
				editorTile tileInfo = item.gameObject.GetComponent<editorTile> ();
				if (tileInfo != null) {
						// Removing a ball frees a slot under the two-ball cap once the frame ends.
						Destroy (tileInfo.gameObject);
				}
		}

		void OnClickMakeBoardWnd (tk2dUIItem item)
		{
				string name = item.gameObject.name;			
				// Confirm rebuilds the grid at the current size and clears all placed balls, then
				// closes the window.
				if (name.Equals ("confirmBtn")) {
						goEditorBoard.SetActive (true);
						goBoard.SetActive (false);
						text.text = "Editor Mode";
						editorMode = MODE.EDITOR;
						ClearBoardTile ();
						CreateBoardTile ();
						makeboardWnd.SetActive (false);
				} else if (name.Equals ("widthUpBtn")) {

						// Each count is clamped after the step: 8 goes to 9 and back to 8, and 4
						// goes to 3 and back to 4.
						widthCount++;
						if (widthCount > 8) {	
								widthCount = 8;
						}
						widthTextMesh.text = widthCount.ToString ();
		
				} else if (name.Equals ("widthDownBtn")) {
						widthCount--;
						if (widthCount < 4) {	
								widthCount = 4;
						}
						widthTextMesh.text = widthCount.ToString ();

				} else if (name.Equals ("heightUpBtn")) {
						heightCount++;
						if (heightCount > 8) {	
								heightCount = 8;
						}
						heightTextMesh.text = heightCount.ToString ();

				} else if (name.Equals ("heightDownBtn")) {
						heightCount--;
						if (heightCount < 4) {	
								heightCount = 4;
						}
						heightTextMesh.text = heightCount.ToString ();
				}
		}
		#endregion

		#region test
		const int buttonSize = 50;
		const int buttonSpace = 100;
	
		void OnGUI ()
		{
				// The else-if chain handles at most one button per OnGUI call.
				if (GUI.Button (new Rect (0, 0, buttonSpace, buttonSize), "Create File")) {
						WriteBoardToJson ();
				} else if (GUI.Button (new Rect (buttonSpace, 0, buttonSpace, buttonSize), "Change Mode")) {
						if (editorMode == MODE.EDITOR) {

								// Play mode needs at least one placed ball.
								if (ballParent.childCount <= 0) {
										Debug.Log (" ball is 0 please make ball ");
										return;
								}
								goEditorBoard.SetActive (false);
								goBoard.SetActive (true);
				
				
				
				
								// The editor layout travels as JSON into Data.TileInfo and goes to
								// BoardManager with an empty solve list in EDITOR mode.
								Data.TileInfo info = JsonFx.Json.JsonReader.Deserialize<Data.TileInfo> (MakeBoardInfo ());
								string buff2 = "{ \"solve\": [ ] }";
								Data.solveInfo info2 = JsonFx.Json.JsonReader.Deserialize<Data.solveInfo> (buff2);
								BoardManager.Instance.SetData (info, info2, GAMEMODE.EDITOR);
								text.text = "Play Mode";
								editorMode = MODE.PLAY;
				
						} else if (editorMode == MODE.PLAY) {
				
								// Returning to the editor keeps the grid and balls as they were
								// and just hides the played board.
								goEditorBoard.SetActive (true);
								goBoard.SetActive (false);
								text.text = "Editor Mode";
								editorMode = MODE.EDITOR;
						}
				} else if (GUI.Button (new Rect (buttonSpace * 2, 0, buttonSpace, buttonSize), "MakeBoard")) {
						widthTextMesh.text = widthCount.ToString ();
						heightTextMesh.text = heightCount.ToString ();
						makeboardWnd.SetActive (true);
				} else if (GUI.Button (new Rect (buttonSpace * 3, 0, buttonSpace, buttonSize), "Create Solve")) {
						WriteInputToJson ();
				}

				// Lists the recorded directions, one per line, under the buttons; with an empty
				// list the label text stays null.
				if (BoardManager.Instance.GetInputList != null) {
		
						string str = null;
						for (int i = 0; i < BoardManager.Instance.GetInputList.Count; i++) {

								if (i == 0) {
										str = BoardManager.Instance.GetInputList [i].dir.ToString ();
								} else {
										str = string.Format ("{0}\n{1}", str, BoardManager.Instance.GetInputList [i].dir.ToString ());
								}
						}
						GUI.Label (new Rect (0, buttonSpace / 2, 300, 300), str);
				}	
		}
		#endregion
}
