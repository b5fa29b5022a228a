/*
 * Turns press and drag input on one board cell into swap requests for the game manager. Start
 * caches the cell's Board entry and the piece's Animation, then starts a loop that each second
 * stops that animation while the cell's panel is a LockedPanel and plays it otherwise. OnPress
 * arms a drag and records the pointer. OnDrag and DragMove report a direction once movement on the
 * dominant axis passes 40% of gm.realSize, OnDragOut reports on any movement, and each report
 * disarms the block until the next press. Nothing is reported while a prop is in use or the game
 * is paused or over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Block : MonoBehaviour {
    [HideInInspector]
    public GameManager gm = Auxfun.gm;
    [HideInInspector]
    public int[] boardPosition = new int[2];
    /*
	 * 块拖动到其他方向
	 * 0表示向左
	 * 1表示向右
	 * 2表示向上
	 * 3表示向下
	 */
    public enum SwitchedWith { LEFT = 0, RIGHT, UP, DOWN };
    private bool isBeingDragged = false; //块是否正在拖动
    private Vector3 startTouch;
    UIEventTrigger item;
    float TouchMove_x, TouchMove_y;
    Board bd;
    Animation ani;

    void Start() {
        bd = gm.board[boardPosition[0], boardPosition[1]];
        ani = bd.piece.thisPiece.GetComponentInChildren<Animation>();
		StartCoroutine("routineCheck");
    }
	IEnumerator routineCheck()
	{
		while(true)
		{
		if (bd.panel.pnd is LockedPanel&&ani!=null) {
					ani.Stop();
			} else {
				if(ani!=null)
				ani.Play();
			}
			// WaitForSeconds uses scaled time, so this check pauses while timeScale is 0.
			yield return new WaitForSeconds(1.0f);
		}
	}
    void Update() {

    }
    public void DragMove(Vector3 TouchMove) {
        if (isBeingDragged == true && Auxfun.pm.startUseProp == false && gm.gamePause == false&&CheckWin.Instance.isGameOver==false) {
            // Start minus current, so a positive x means the pointer moved left and a positive y
            // means it moved down; e.g. realSize 100 and x going from 500 to 450 give 50 > 40, a
            // LEFT swap.
            TouchMove_x = startTouch.x - Input.mousePosition.x;
            TouchMove_y = startTouch.y - Input.mousePosition.y;
            // When both axes moved by the same amount, the vertical branch is taken.
            if (Mathf.Abs(TouchMove_x) > Mathf.Abs(TouchMove_y)) {
                if (TouchMove_x > gm.realSize * 0.4f) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.LEFT);
                    // Clearing the flag limits each press to a single swap request.
                    isBeingDragged = false;
                } else if (TouchMove_x < -(gm.realSize * 0.4f)) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.RIGHT);
                    isBeingDragged = false;
                }
            } else {
                if (TouchMove_y > gm.realSize * 0.4f) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.DOWN);
                    isBeingDragged = false;
                } else if (TouchMove_y < -(gm.realSize * 0.4f)) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.UP);
                    isBeingDragged = false;
                }
            }
        }
    }

    void OnPress() {
        isBeingDragged = true;
        startTouch = Input.mousePosition;
    }
    void OnClick() {
        JMFRelay.onPiecePress(boardPosition);
        JMFRelay.onPieceClick(boardPosition[0], boardPosition[1]);
    }

    void OnDragOut() {
        if (isBeingDragged == true && Auxfun.pm.startUseProp == false && gm.gamePause == false&&CheckWin.Instance.isGameOver==false) {
            TouchMove_x = startTouch.x - Input.mousePosition.x;
            TouchMove_y = startTouch.y - Input.mousePosition.y;
            if (Mathf.Abs(TouchMove_x) > Mathf.Abs(TouchMove_y)) {
                // Leaving the block needs no threshold; only an exactly zero offset on the chosen
                // axis sends nothing.
                if (TouchMove_x > 0) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.LEFT);
                    isBeingDragged = false;
                } else if (TouchMove_x < 0) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.RIGHT);
                    isBeingDragged = false;
                }
            } else {
                if (TouchMove_y > 0) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.DOWN);
                    isBeingDragged = false;
                } else if (TouchMove_y < 0) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.UP);
                    isBeingDragged = false;
                }
            }
        }
    }
    void OnDrag() {
        if (isBeingDragged == true && Auxfun.pm.startUseProp == false && gm.gamePause == false&&CheckWin.Instance.isGameOver==false) {
            TouchMove_x = startTouch.x - Input.mousePosition.x;
            TouchMove_y = startTouch.y - Input.mousePosition.y;
            if (Mathf.Abs(TouchMove_x) > Mathf.Abs(TouchMove_y)) {
                if (TouchMove_x > gm.realSize * 0.4f) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.LEFT);
                    isBeingDragged = false;
                } else if (TouchMove_x < -(gm.realSize * 0.4f)) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.RIGHT);
                    isBeingDragged = false;
                }
            } else {
                if (TouchMove_y > gm.realSize * 0.4f) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.DOWN);
                    isBeingDragged = false;
                } else if (TouchMove_y < -(gm.realSize * 0.4f)) {
                    gm.draggedFromHere(boardPosition, SwitchedWith.UP);
                    isBeingDragged = false;
                }
            }
        }
    }
}
