// Stand-in for the maker's handler interfaces: what Scene calls on the handler of a scene, popup or overlay, and what tk2dUIScrollPage tells a page owner
using UnityEngine;

public interface IHandlerBase
{
	void DoDataExchange();
}

public interface IGameScene
{
	void OnEnterScene(object param);
	void OnLeaveScene();
}

public interface IPopupWnd
{
	void OnEnterPopup(object param);
	void OnLeavePopup();
}

public interface IUIOverlay
{
	void OnEnterUIOveray(object param);
	void OnLeaveUIOveray();
}

public interface IWidget
{
}

public interface IScrollPage
{
	void OnChangedPage(tk2dUIScrollPage scrollPage, GameObject page, int pageIndex);
	void OnUpdatePage(tk2dUIScrollPage scrollPage, GameObject page, int pageIndex);
}

public interface IScrollLevel
{
	void OnUpdateLevel(tk2dUIScrollPage scrollPage, GameObject level, int pageIndex, int levelIndex, out bool enable);
}
