/*
 * Works out where the lobby and battle cameras show the world on one screen split into a bottom
 * and a top part, and keeps the resulting bounds for other code to read. Initialize runs three
 * steps in a fixed order. The lobby bounds come first because the battle camera's viewport is cut
 * from them. The battle camera's rect and size are set next, and then the camera is moved so its
 * bottom edge meets the lobby top. BattleWorldWidth and the left and right view getters depend on
 * the fields these steps set.
 */
using UnityEngine;

public class GameScreen
{
        public float ScreenRate { get; private set; }

        public float LobbyScreenSize { get; private set; }
        public float LobbyScreenWorldRate { get; private set; }


        public float LobbyWorldWidth { get; private set; }

        public float LobbyOffsetTop { get; private set; }
        public float LobbyOffsetBottom { get; private set; }

        public Vector2 LobbyOffsetLeftTop { get; private set; }
        public Vector2 LobbyOffsetRightTop { get; private set; }

        public Vector2 LobbyOffsetCenter { get; private set; }

        public float LobbyOffsetLeft { get; private set; }
        public float LobbyOffsetRight { get; private set; }

        public float LobbyWorldOffsetFloorTop { get; private set; }
        public float LobbyWorldOffsetFloorBottom { get; private set; }

        /// <summary>
        /// Share of the screen height below the battle viewport, used by
        /// InitializeDefaultBattleCamera; the battle area gets the remaining 0.325.
        /// </summary>
        public readonly float LobbyHeightRate = 0.675f;

        private Transform BattleCameraT;
        private float battleAreaHeight;

        public float BattleScreenSize => App.Instance.BattleCamera.orthographicSize;
        public float BattleWorldWidth { get {
                // BattleScreenSize was set to LobbyScreenSize times battleAreaHeight, so this
                // division gives back the lobby size and the width equals LobbyWorldWidth while
                // that size is unchanged; battleAreaHeight must be set first or this divides by
                // zero.
                float scaleRate = BattleScreenSize * (1.0f / battleAreaHeight);
                return scaleRate * 2.0f * ScreenRate;
            } }

        /// <summary>
        /// The battle view's bottom edge is placed at the lobby top, so its bottom-left corner is
        /// the lobby's top-left.
        /// </summary>
        public Vector2 BattleOffsetLeftBottom => LobbyOffsetLeftTop;


        public void Initialize()
        {
                InitializeLobbySpace();
                InitializeSafeAreaBattleCamera();
                InitializeBattleSpace();
        }


        // func : 범위 정보 초기화
        public void InitializeLobbySpace()
        {
                Vector3 pos = App.Instance.LobbyCamera.transform.position;

                // Width over height, e.g. 1080 by 1920 pixels gives 0.5625.
                ScreenRate = (float)Screen.width / (float)Screen.height;
                LobbyScreenSize = App.Instance.LobbyCamera.orthographicSize;

                // Orthographic size is half the view height, so the width is size times 2 times
                // aspect: size 10 gives 11.25 world units.
                LobbyWorldWidth = LobbyScreenSize * 2 * ScreenRate;
                // questionable: 화면 월드 길이 / 화면 픽셀 넓이 = 화면 크기에 대한 월드 배율?
                LobbyScreenWorldRate = LobbyWorldWidth / Screen.width;

                // SECTION 월드 사이즈 관련
                float lobbyHalfWidth = LobbyWorldWidth * 0.5f;
                // Edges are measured from world x 0, not from the camera's x.
                LobbyOffsetLeft = -lobbyHalfWidth;
                LobbyOffsetRight = lobbyHalfWidth;

                LobbyOffsetTop = GameHost.Bind.Lobby.LobbyTop.position.y;
                // Bottom edge of the lobby camera's view.
                LobbyOffsetBottom = pos.y - LobbyScreenSize;

                LobbyOffsetLeftTop = new Vector2(LobbyOffsetLeft, LobbyOffsetTop);
                LobbyOffsetRightTop = new Vector2(LobbyOffsetRight, LobbyOffsetTop);

                LobbyWorldOffsetFloorTop = GameHost.Bind.Lobby.Floor.transform.position.y;
                LobbyWorldOffsetFloorBottom = GameHost.Bind.Lobby.MainMenuTop.transform.position.y;
                // Midway between the lobby top marker and the main menu top.
                LobbyOffsetCenter = new Vector2(0, (LobbyOffsetTop + LobbyWorldOffsetFloorBottom) / 2);
        }




        public void InitializeDefaultBattleCamera()
        {
                // Uses the fixed share instead of the lobby top marker; battleAreaHeight is still
                // set so BattleWorldWidth can divide by it.
                battleAreaHeight = (1 - LobbyHeightRate);
                App.Instance.BattleCamera.rect = new Rect(0, LobbyHeightRate, 1, battleAreaHeight);


                float target = LobbyScreenSize * battleAreaHeight;
                App.Instance.BattleCamera.orthographicSize = target;

        }


        public void InitializeSafeAreaBattleCamera()
        {
                // SECTION : 로비 하단의 y 값을 가져옴
                float lobbyTopLine = GameHost.Bind.Lobby.LobbyTop.position.y;

                float camSize = LobbyScreenSize * 2;
                {
                        // Fraction of the lobby view's height from its bottom edge up to the lobby
                        // top marker: with size 10, bottom -10 and marker at 3.5, (3.5 + 10) / 20
                        // = 0.675. The marker is expected inside the view so the fraction stays
                        // between 0 and 1.
                        float rectOffsetY = (lobbyTopLine - LobbyOffsetBottom) / camSize;

                        battleAreaHeight = (1 - rectOffsetY);
                        App.Instance.BattleCamera.rect = new Rect(0, rectOffsetY, 1, battleAreaHeight);

                        // Scaling the size by the same fraction as the viewport height keeps world
                        // units per pixel equal to the lobby's; here 10 × 0.325 = 3.25.
                        float target = LobbyScreenSize * battleAreaHeight;
                        App.Instance.BattleCamera.orthographicSize = target;
                }
        }

        // func : 배틀 카메라 기능 초기화
        public void InitializeBattleSpace()
        {
                // Cached for the left and right view getters, which need this to have run first.
                BattleCameraT = App.Instance.BattleCamera.transform;

                float targetSize = App.Instance.BattleCamera.orthographicSize;
                Vector3 pos = BattleCameraT.position;
                // Centers the camera one half-height above the lobby top so its bottom edge lies
                // on it: top 3.5 and size 3.25 give y 6.75.
                pos.y = LobbyOffsetTop + targetSize;
                BattleCameraT.position = pos;
        }


        // 현재 배틀 카메라 기준 화면 왼쪽 월드 위치
        public float GetBattleViewOffsetLeft()
        {
                // Follows the camera's current x, so the value changes as the battle camera moves
                // sideways.
                return BattleCameraT.position.x - BattleWorldWidth * 0.5f;
        }
        // 현재 배틀 카메라 기준 화면 오른쪽 월드 위치
        public float GetBattleViewOffsetRight()
        {
                return BattleCameraT.position.x + BattleWorldWidth * 0.5f;
        }
}
