/*
 * Fits the library camera's viewport between two anchor transforms. Their world distances are
 * expressed as fractions of the lobby camera's visible height and the lobby world width. The
 * orthographic size is then scaled to the viewport height, and the camera is shifted vertically.
 */
using UnityEngine;

public class UIBossLibraryCamera : MonoBehaviour 
{	
	public Camera LibCamera;
	public Transform AnchorLeftTop;
	public Transform AnchorBottom;

	public void Initialize()
	{
		var screen = GameHost.GameScreen;

		// 메인카메라의 월드 사이즈
		float mainworldHeight;
		// The top edge of the lobby camera's view in world units is its y position plus its
		// orthographic half-height.
		mainworldHeight = App.Instance.LobbyCamera.transform.position.y + App.Instance.LobbyCamera.orthographicSize;
		float mainMaxHeight = mainworldHeight - screen.LobbyOffsetBottom;

		float libWorldWidth = screen.LobbyWorldWidth;
		float libOffsetLeft = screen.LobbyOffsetLeft;
		

		float baseBottomY = AnchorBottom.position.y - screen.LobbyOffsetBottom;
		float anchorY = AnchorLeftTop.position.y - AnchorBottom.position.y;
		float anchorX = Mathf.Abs(libOffsetLeft) - Mathf.Abs(AnchorLeftTop.position.x);
		
		var viewportY = baseBottomY / mainMaxHeight;
		var viewportHeight = anchorY / mainMaxHeight;
		var viewportX = anchorX / libWorldWidth;
		// The same inset anchorX is removed from both sides. For example, anchorX 1 with world
		// width 10 gives x 0.1 and width 0.8.
		var viewportWidth = 1.0f - (2.0f * anchorX) / libWorldWidth;
		
		LibCamera.rect = new Rect(viewportX,viewportY, viewportWidth, viewportHeight);
		LibCamera.orthographicSize = screen.LobbyScreenSize * viewportHeight;

		///////////////////////////////////////////////
		// 피벗 조정
		var pos = transform.localPosition;
		// With an unscaled, unrotated parent, subtracting the world y from the local y puts this
		// transform's world y at 0.
		pos.y = pos.y - transform.position.y;
		transform.localPosition = pos;
	}
}
