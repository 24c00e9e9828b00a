using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Talrafen.Util;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Talrafen.Minigame {
  /// <summary>
  /// Put on a puzzle piece.
  /// It is the core logic of the minigame. Acts according to current game state.
  /// </summary>
  public class MinigamePosterPiece : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler {
    //References
    [SerializeField]
    private RectTransform correctPosition;

    //Game State
    private static MinigamePosterPiece currentPiece = null; //reference to the puzzle piece which was last dragged/picked up
    private Image puzzlePiece;                              //puzzie pieces picture
    private bool isLocked;                                  //true when puzzlepiece was correctly placed and shakes towards player, determines state of puzzle piece
    private bool isFalling;                                 //true when the puzzle piece left the poster and falls down
    private Tweener shakeTweener;
    private MinigamePoster minigameHandler;                 //the minigamehandler needed to check the state of the game
    //Default values
    private UnityEngine.Vector3 _dragOffset = Vector3.zero;          //if we were to drag object acording to the cursor, we would shift the object's middlepoint the cursor's position. this is what offset is counteracting
    private Vector3 startPos = Vector3.zero;
    private Vector3 startRot = Vector3.zero;
    private Vector3 startScale = Vector3.zero;

    //Tweening
    public System.Action CorrectLocked = () => { };
    public System.Action FallenOut = () => { };
    private Tweener scaleTweener;
    private Tweener positionTweener;
    private Tweener rotationTweener;

    private void Start() {
      puzzlePiece = GetComponent<Image>();
      startPos = puzzlePiece.transform.position;
      startRot = puzzlePiece.transform.eulerAngles;
      startScale = puzzlePiece.transform.localScale;
    }

    public void Initialize(MinigamePoster minigamePoster) {
      this.minigameHandler = minigamePoster;
    }

    /// <summary>
    /// Event Trigger when starting to drag a UI element
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData) {
      if (currentPiece != null) {
#if UNITY_ANDROID
        currentPiece.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, currentPiece.transform.position.z) - _dragOffset;
#else
        currentPiece.transform.position = new Vector3(eventData.position.x, eventData.position.y, currentPiece.transform.position.z) - _dragOffset;
#endif
        if(scaleTweener != null && scaleTweener.IsActive()) {
          scaleTweener.Kill(false);
        }
        scaleTweener = currentPiece.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        if(rotationTweener != null && rotationTweener.IsActive()) {
          rotationTweener.Kill(false);
        }
        rotationTweener = currentPiece.transform.DOLocalRotate(Vector3.zero, 0.3f).SetEase(Ease.OutBack);
      }
    }

    /// <summary>
    /// Event Trigger when dragging a UI element
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData) {
      if (currentPiece != null) {
        Vector3 pointerWorldPosition = Camera.main.ScreenToWorldPoint(eventData.position);
#if UNITY_ANDROID
        currentPiece.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, currentPiece.transform.position.z) - _dragOffset;
#else
        currentPiece.transform.position = new Vector3(eventData.position.x, eventData.position.y, currentPiece.transform.position.z) - _dragOffset;
#endif
      }
    }

    public void OnEndDrag(PointerEventData eventData) {
      
    }

    /// <summary>
    /// Event Trigger when we click once, or press down on it and perhaps continue to hold down
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData) {
      //lock currently picked up element if active
      if (currentPiece == null && !isLocked && !isFalling) {
        currentPiece = this;
#if UNITY_ANDROID
        _dragOffset = new Vector3(Input.mousePosition.x, Input.mousePosition.y, currentPiece.transform.position.z) - currentPiece.transform.position;
#else
        _dragOffset = new Vector3(eventData.position.x, eventData.position.y, currentPiece.transform.position.z) - currentPiece.transform.position;
#endif
      }
    }

    /// <summary>
    /// Event Trigger when releasing the Mousebutton or finger from screen
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData) {
      
      ValidatePosition();
      if(currentPiece == this) {
        currentPiece = null;
      }
    }

    /// <summary>
    /// Checks on placements on Pointer up status, if pointer up and the currentPiece is not null, checks whether its in correct distance. If correct we set isLocked = true, otherwise the piece returns to its start.
    /// </summary>
    private void ValidatePosition() {
      if (currentPiece != null) {
        if (Vector3.Distance(currentPiece.transform.position, correctPosition.position) > minigameHandler.GetOffsetThreshhold()) {
          if (scaleTweener != null && scaleTweener.IsActive()) {
            scaleTweener.Kill(false);
          }
          scaleTweener = currentPiece.transform.DOScale(startScale, 0.3f).SetEase(Ease.OutQuad);
          if (positionTweener != null && positionTweener.IsActive()) {
            positionTweener.Kill(false);
          }
          positionTweener = currentPiece.transform.DOMove(startPos, 0.3f).SetEase(Ease.OutQuad);
          if (rotationTweener != null && rotationTweener.IsActive()) {
            rotationTweener.Kill(false);
          }
          rotationTweener = currentPiece.transform.DOLocalRotate(startRot, 0.3f).SetEase(Ease.OutQuad);
        } else {

          if (positionTweener != null && positionTweener.IsActive()) {
            positionTweener.Kill(false);
          }
          positionTweener = currentPiece.transform.DOMove(correctPosition.position, 0.2f);
          isLocked = true;
          CorrectLocked();
          StartCoroutine(HandleShake());
        }
      }
    }

    IEnumerator HandleShake() {
      yield return new WaitForSeconds(3f);
      if (!hasGameEnded) {
        shakeTweener = transform.DOShakePosition(3f, 8f, 16, 90f, false, false).SetEase(Ease.InCubic);
        shakeTweener.onComplete += ShakeFinished;
      }
    }
    bool hasGameEnded = false;
    public void StopShaking() {
      hasGameEnded = true;
      shakeTweener.Kill(false);
      this.transform.position = correctPosition.position;
    }
    void ShakeFinished() {
      StartCoroutine(HandleFalling());
    }

    IEnumerator HandleFalling() {
      //Call Falling Out Event
      FallenOut();
      //Lock Piece but remove from Poster
      isFalling = true;
      isLocked = false;

      //fixed movement towards y = 0
      Vector3 fallingDest = transform.position;
      fallingDest.y = 0;
      float currentMovement = 0f;
      while (Vector3.SqrMagnitude(this.transform.position - fallingDest) > 0) {
        //apply velocity to generate speed and "acceleration"
        currentMovement += 0.125f * Mathf.Pow(-9.8f, 2) * Time.fixedDeltaTime;
        transform.position = Vector3.MoveTowards(this.transform.position, fallingDest, currentMovement);
        yield return new WaitForFixedUpdate();
      }
      transform.position = startPos;
      transform.localEulerAngles = startRot;
      transform.localScale = startScale;
      isFalling = false;
      
    }
  }
}
