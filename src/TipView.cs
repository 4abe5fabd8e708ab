/*
 * Drives a draggable tip that sits on a tile: drags relayed by TipSwipeController pull it toward
 * one of the tile's connections and stretch a TrailView behind it. A drag first enters Probing and
 * reports the candidate tile id through OnUserInput. Outside code answers with AcceptMovement or
 * DenyMovement, and a finished step calls Move to rebind the tip to its new tile. The fields
 * state, savedTargetTileID and currentTrail are shared across these calls, and
 * OnStateOrDirectionChange releases the trail on transitions. Initialize must run first, since it
 * wires the swipe callbacks and caches the transform.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

public class TipView : strange.extensions.mediation.impl.View
{
    /// <summary>
    /// Drag phases: Probing waits for the answer to OnUserInput, the Accepted states follow the
    /// finger, Moved is set by Move after a step, and Denied makes the tip resist the drag.
    /// </summary>
    private enum TileViewState
    {
        Idle = 0,
        Probing = 1,
        Accepted_Moving = 2,
        Accepted_Undoing = 3,
        Moved = 4,
        Denied = 5
    }

    [SerializeField]
    private Transform spriteTransform;

    [SerializeField]
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private TipSwipeController swipeController;

    /// <summary>
    /// Used by Update: at 0.75 the target tile is hit once the tip is within 25% of the
    /// tile-to-target distance from the target, or at least 1.5 times that distance away.
    /// </summary>
    [SerializeField]
    private float snapRange = 0.75f;

    [SerializeField]
    private Transform rootTransform;

    private Sprite sprite;
    /// <summary>
    /// Filled by Initialize and used by every move tween and by Update.
    /// </summary>
    private Transform transform;

    public UnityAction<int> OnUserInputStarted;
    public UnityAction OnUserInputEnded;
    public UnityAction<int> OnUserInput;
    public UnityAction OnRefreshOportunity;
    public UnityAction<bool, int> OnInactiveAction;

    private TileViewState state;
    private TrailView currentTrail;
    /// <summary>
    /// Id of the tile the current drag points at, or -1 for none. AcceptMovement only takes effect
    /// when its id matches this.
    /// </summary>
    private int savedTargetTileID = -1;
    /// <summary>
    /// Set by Lock and never cleared here. It blocks new drags, taps and trail growth.
    /// </summary>
    private bool locked;

    public bool active;

    public int id { get; private set; }

    public Color color { get; private set; }
    
    public TileView tileView;
    /// <summary>
    /// Tile whose existing trail is retracted during an undo. AcceptMovement sets it.
    /// </summary>
    public TileView undoTileView;

    /// <summary>
    /// World scale of the tip's parent chain, cached by FetchScale. Zero means it has not been
    /// computed yet.
    /// </summary>
    public Vector2 scale { get; set; }

    public Vector2 offsetVector { get; private set; }

    /// <summary>
    /// Tile the tip left on its last Move, so a drag back toward it keeps the trail.
    /// </summary>
    private TileView oldTileView;

    private bool isMoving;

    private TileView savedTileView;

    /// <summary>
    /// Starts the sprite fully transparent and resets scale to zero, so FetchScale recomputes it on
    /// the next drag.
    /// </summary>
    public void Initialize(int id, Color color, TileView tileView, Vector2 offsetVector, bool active = false)
    {
        this.id = id;
        this.offsetVector = offsetVector;
        this.color = color;
        this.active = active;
        spriteRenderer.color = color;
        FadeOut(0f, Ease.Unset, true);
        this.tileView = tileView;
        InitializeSwipeController();
        transform = GetComponent<Transform>();
        scale = Vector2.zero;
    }

    /// <summary>
    /// The pulsing call-to-action starts once the fade finishes. It always returns 0, so callers do
    /// not wait for the fade.
    /// </summary>
    public float FadeIn(float duration, Ease ease)
    {
        spriteRenderer.DOKill();
        spriteRenderer.DOFade(1.0f, duration).SetEase(ease).OnComplete(() => 
        {
            AnimateCTA();
        });
        return 0f;
    }

    private void InitializeSwipeController()
    {
        swipeController.OnSwipeStart += OnInputStart;
        swipeController.OnSwipe += OnInput;
        swipeController.OnSwipeEnded += OnInputEnded;
        swipeController.OnTap += OnTap;
    }

    /// <summary>
    /// A tap on an inactive, unlocked tip reports true with the tile id; a drag start in
    /// OnInputStart reports false instead.
    /// </summary>
    private void OnTap()
    {
        if (!active && !locked)
        {
            if (OnInactiveAction != null)
                OnInactiveAction(true, tileView.id);
        }
    }

    private void OnInputStart()
    {
        if (!locked && active)
        {
            StartMovement();
        }
        else if (!locked && !active)
        {
            if (OnInactiveAction != null)
                OnInactiveAction(false, tileView.id);
        }
    }

    /// <summary>
    /// Scale must be known before OnInput computes offsets, and isMoving gates OnInput,
    /// OnInputEnded and Update.
    /// </summary>
    private void StartMovement()
    {
        FetchScale();
        if (OnUserInputStarted != null)
            OnUserInputStarted(id);
        isMoving = true;
        EndCTAAnimation();
    }

    /// <summary>
    /// Also begins a drag, so the next OnInput calls are handled without a new begin-drag event.
    /// </summary>
    public void Activate()
    {
        active = true;
        spriteRenderer.DOFade(1.0F, 0.5f);
        StartMovement();
    }

    /// <summary>
    /// Returns the fade length, 0.1, so callers can wait for it.
    /// </summary>
    public float Deactivate()
    {
        active = false;
        spriteRenderer.DOKill();
        spriteRenderer.DOFade(0F, 0.1f);
        OnRefreshOportunity();
        return 0.1f;
    }

    /// <summary>
    /// Multiplies parent and grandparent localScale per axis, and z is dropped when stored as a
    /// Vector2. Example: grandparent (2,2,1) and parent (0.5,0.5,1) give (1,1).
    /// </summary>
    private void FetchScale()
    {
        if (scale == Vector2.zero)
        {
            scale = new Vector3(
                transform.parent.parent.localScale.x * transform.parent.localScale.x,
                transform.parent.parent.localScale.y * transform.parent.localScale.y,
                transform.parent.parent.localScale.z * transform.parent.localScale.z);
        }
    }

    /// <summary>
    /// Answers OnUserInput and applies only while Probing for the same target; any other call
    /// denies. An undo reuses the existing trail of undoTileView. Otherwise a new trail is taken
    /// from tileView, one-sided when an existing trail to that target is.
    /// </summary>
    public void AcceptMovement(int targetTileID, bool undo, TileView undoTileView)
    {
        if (state == TileViewState.Probing && savedTargetTileID == targetTileID)
        {
            if (undo)
            {
                state = TileViewState.Accepted_Undoing;
                this.undoTileView = undoTileView;

                if (currentTrail == null)
                {
                    currentTrail = undoTileView.GetExistingTrailView(undoTileView.id, false);
                }

            }
            else
            {
                state = TileViewState.Accepted_Moving;
                if (currentTrail == null)
                {
                    TrailView trail = tileView.GetExistingTrailView(targetTileID, true);

                    bool oneSide = false;
                    if (trail != null && trail.oneSide) oneSide = true;

                    currentTrail = tileView.GetEmptyTrailView(targetTileID, color, false, oneSide);
                }
            }
        }
        else
        {
            DenyMovement(-1);
        }
    }

    /// <summary>
    /// The targetTileID argument is not read. The tip snaps home before state changes, so the trail
    /// cleanup still sees the previous state.
    /// </summary>
    public void DenyMovement(int targetTileID)
    {
        SnapEndMovement(true);
        OnStateOrDirectionChange(state, TileViewState.Denied, -1);
        state = TileViewState.Denied;
    }

    /// <summary>
    /// Releases currentTrail when a drag leaves an active state, and every release fires
    /// OnRefreshOportunity. Trails from Moved or Accepted_Undoing are only forgotten, not
    /// deactivated. Trails from Accepted_Moving, Probing or Denied are shrunk with Deactivate.
    /// After Moved, a drag back toward oldTileView keeps the trail.
    /// </summary>
    private void OnStateOrDirectionChange(TileViewState fromState, TileViewState toState, int targetTileID)
    {
        if (currentTrail != null)
        {
            if (fromState == TileViewState.Moved && (toState == TileViewState.Idle || toState == TileViewState.Denied || toState == TileViewState.Probing))
            {
                if (oldTileView == null || targetTileID != oldTileView.id)
                {
                    if (OnRefreshOportunity != null)
                        OnRefreshOportunity();

                    currentTrail = null;
                    return;
                }
            }
            else if (fromState == TileViewState.Accepted_Undoing && (toState == TileViewState.Idle || toState == TileViewState.Denied || toState == TileViewState.Probing))
            {

                if (OnRefreshOportunity != null)
                    OnRefreshOportunity();

                currentTrail = null;
                return;
            }
            else if (fromState == TileViewState.Accepted_Moving && (toState == TileViewState.Denied || toState == TileViewState.Idle || toState == TileViewState.Probing))
            {
                currentTrail.Deactivate();
                if (OnRefreshOportunity != null)
                    OnRefreshOportunity();

                currentTrail = null;
                return;
            }
            else if (fromState == TileViewState.Probing && (toState == TileViewState.Denied || toState == TileViewState.Idle))
            {
                currentTrail.Deactivate();
                if (OnRefreshOportunity != null)
                    OnRefreshOportunity();

                currentTrail = null;
                return;
            }
            else if (fromState == TileViewState.Denied && toState == TileViewState.Idle)
            {
                currentTrail.Deactivate();
                if (OnRefreshOportunity != null)
                    OnRefreshOportunity();

                currentTrail = null;
                return;
            }
        }
    }

    /// <summary>
    /// Kills running move tweens so the snap is not overridden, tweens back to tileView's position
    /// and restores full opacity at once.
    /// </summary>
    private void SnapEndMovement(bool refresh = true)
    {
        transform.DOKill();
        transform.DOMove(tileView.transform.position, AnimationConstants.TIP_MOVEMENT_DURATION);
        spriteRenderer.DOFade(1.0F, 0);
        if (OnRefreshOportunity != null && refresh)
            OnRefreshOportunity();
    }

    /// <summary>
    /// Acts only during a drag. Cleanup runs before state is reset to Idle, because
    /// OnStateOrDirectionChange decides by the previous state.
    /// </summary>
    private void OnInputEnded(Vector2 aPosition)
    {
        if (isMoving)
        {
            OnStateOrDirectionChange(state, TileViewState.Idle, -1);
            state = TileViewState.Idle;
            savedTargetTileID = -1;
            SnapEndMovement(true);

            if (OnUserInputEnded != null)
                OnUserInputEnded();

            isMoving = false;

            if (!locked && active) AnimateCTA();
        }
    }

    /// <summary>
    /// Per drag update, finds the connection the finger points at. A new target, or any target
    /// after a Move, switches to Probing and asks OnUserInput. Once the move is accepted, the tip
    /// follows the finger along the projected vector and the trail is stretched and rotated to
    /// match.
    /// </summary>
    private void OnInput(Vector2 aPosition)
    {
        if (isMoving && active)
        {
            var tilePosition = (Vector2)tileView.rootTransform.position;

            var targetAndPositionPair = GetMoveTargetAndVector(tileView, tilePosition, aPosition);
            // With no target in range the tip moves only 8% of the way toward the finger: a drag 5
            // units away moves it 0.4. The root offset, scaled to world units, is subtracted so
            // the sprite rather than the root lands there.
            if (targetAndPositionPair == null)
            {
                var distanceVector = aPosition - tilePosition;
                transform.DOKill();
                transform.DOMove((Vector3)((tilePosition + distanceVector * 0.08f)) - new Vector3(rootTransform.localPosition.x * scale.x, rootTransform.localPosition.y * scale.y, 0), AnimationConstants.TIP_MOVEMENT_DURATION);
                return;
            }

            var target = targetAndPositionPair.first;
            var moveVector = targetAndPositionPair.second;

            // Checking state == Moved forces a new probe even toward the same id, since Move
            // stores the finished target in savedTargetTileID.
            if (target.id != savedTargetTileID || state == TileViewState.Moved)
            {
                var oldState = state;
                state = TileViewState.Probing;
                savedTargetTileID = target.id;

                if (OnUserInput != null)
                    OnUserInput(savedTargetTileID);

                OnStateOrDirectionChange(oldState, TileViewState.Probing, savedTargetTileID);
                return;
            }
            else
            {
                if (state == TileViewState.Accepted_Moving || state == TileViewState.Accepted_Undoing)
                {
                    if (!locked)
                    {

                        if (savedTargetTileID == target.id)
                        {
                            transform.DOKill();
                            transform.DOMove((Vector3)(tilePosition + moveVector) - new Vector3(rootTransform.localPosition.x * scale.x, rootTransform.localPosition.y * scale.y, 0), AnimationConstants.TIP_MOVEMENT_DURATION);

                            if (currentTrail == null)
                            {
                                if (state == TileViewState.Accepted_Moving)
                                {
                                    TrailView trail = tileView.GetExistingTrailView(target.id, true);

                                    bool oneSide = false;
                                    if (trail != null && trail.oneSide) oneSide = true;

                                    currentTrail = tileView.GetEmptyTrailView(target.id, color, false, oneSide);
                                }
                                else if (state == TileViewState.Accepted_Undoing)
                                {
                                    currentTrail = undoTileView.GetExistingTrailView(tileView.id, false);

                                    if (currentTrail == null)
                                    {
                                        TrailView trail = undoTileView.GetExistingTrailView(tileView.id, true);

                                        bool oneSide = false;
                                        if (trail != null && trail.oneSide) oneSide = true;

                                        currentTrail = undoTileView.GetEmptyTrailView(tileView.id, color, false, oneSide);
                                    }
                                }
                            }

                            // While undoing, the trail belongs to undoTileView, so its length is
                            // measured from that tile. Losing the target there denies the drag.
                            if (state == TileViewState.Accepted_Undoing)
                            {
                                tilePosition = undoTileView.rootTransform.position;
                                targetAndPositionPair = GetMoveTargetAndVector(undoTileView, tilePosition, aPosition);
                                if (targetAndPositionPair == null)
                                {
                                    DenyMovement(-1);
                                    return;


                                }
                                moveVector = targetAndPositionPair.second;
                            }

                            // Dividing by scale.x turns the world length into the sprite's local
                            // units, and the width is kept.
                            currentTrail.SetTrailSize(currentTrail.spriteRenderer.size.x,
                            moveVector.magnitude / scale.x);
                            currentTrail.SetRotation(-DegAngle.GetVectorAngle(moveVector).val);
                            return;
                        }
                    }
                }
                else if (state == TileViewState.Denied)
                {
                    var distanceVector = aPosition - tilePosition;
                    transform.DOKill();
                    transform.DOMove((Vector3)((tilePosition + distanceVector * 0.08f)) - new Vector3(rootTransform.localPosition.x * scale.x, rootTransform.localPosition.y * scale.y, 0), AnimationConstants.TIP_MOVEMENT_DURATION);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Gives each connection an angular sector around its direction and returns the connection
    /// whose sector holds the swipe angle, with the swipe projected onto it. A swipe in no sector
    /// returns null, and a tile with no connections throws. A single connection gets bounds built
    /// from its angle minus and plus 90: at 30 they are built from -60 and 120.
    /// </summary>
    private Tuple<TileView, Vector2> GetMoveTargetAndVector(TileView tileView, Vector2 tileViewPosition, Vector2 touchPosition)
    {
        var swipeVector = touchPosition - tileViewPosition;
        var swipeAngle = DegAngle.GetVectorAngle(swipeVector);
        var targetAngles = new List<TargetWithAngleRange>();

        foreach (var connection in tileView.connections)
            targetAngles.Add(new TargetWithAngleRange(connection, DegAngle.GetVectorAngle((Vector2)connection.rootTransform.position - tileViewPosition)));

        if (targetAngles.Count == 0)
            throw new System.Exception("this should never have happened");

        if (targetAngles.Count == 1)
        {
            targetAngles[0].rangeFrom = new DegAngle(targetAngles[0].angle.val - 90);
            targetAngles[0].rangeTo = new DegAngle(targetAngles[0].angle.val + 90);
        }
        else
        {
            // After sorting by angle, each target bounds its sector against its neighbours, and
            // the first and last entries wrap around to each other.
            targetAngles = targetAngles.OrderBy(x => x.angle.val).ToList();

            FindAndSetTargetRange(targetAngles[0], targetAngles[targetAngles.Count - 1], false);
            FindAndSetTargetRange(targetAngles[0], targetAngles[1], true);

            for (int i = 1; i < targetAngles.Count - 1; i++)
            {
                FindAndSetTargetRange(targetAngles[i], targetAngles[i - 1], false);
                FindAndSetTargetRange(targetAngles[i], targetAngles[i + 1], true);
            }

            FindAndSetTargetRange(targetAngles[targetAngles.Count - 1], targetAngles[targetAngles.Count - 2], false);
            FindAndSetTargetRange(targetAngles[targetAngles.Count - 1], targetAngles[0], true);
        }

        for (int i = 0; i < targetAngles.Count; i++)
        {
            // A range whose start exceeds its end crosses 0 degrees, so it is checked as two
            // pieces.
            if (targetAngles[i].rangeFrom > targetAngles[i].rangeTo)
            {
                //handle the skipping 0 degrees situation
                if ((swipeAngle >= targetAngles[i].rangeFrom && swipeAngle.val <= 360) ||
                    (swipeAngle.val >= 0 && swipeAngle < targetAngles[i].rangeTo))
                {
                    return CalculateMoveTargetAndVector(tileViewPosition, targetAngles[i].tileView, swipeVector);
                }
            }
            else
            {
                if (swipeAngle >= targetAngles[i].rangeFrom && swipeAngle < targetAngles[i].rangeTo)
                {
                    return CalculateMoveTargetAndVector(tileViewPosition, targetAngles[i].tileView, swipeVector);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Sets one bound of the target's sector: rangeTo when positive, rangeFrom otherwise. It picks
    /// whichever of the angle 90 degrees to that side or the centre angle toward the reference has
    /// the shorter GetSectionLength from target.angle.
    /// </summary>
    private void FindAndSetTargetRange(TargetWithAngleRange target, TargetWithAngleRange reference, bool positive)
    {
        var sign = positive ? 1 : -1;
        var neutralAngle = new DegAngle(target.angle.val + sign * 90);
        DegAngle center;

        if (positive)
        {
            center = DegAngle.FindCenterAngle(target.angle, reference.angle);
            var secA = DegAngle.GetSectionLength(target.angle, neutralAngle);
            var secB = DegAngle.GetSectionLength(target.angle, center);
            target.rangeTo = secA < secB ? neutralAngle : center;
        }
        else
        {
            center = DegAngle.FindCenterAngle(reference.angle, target.angle);
            var secA = DegAngle.GetSectionLength(neutralAngle, target.angle);
            var secB = DegAngle.GetSectionLength(center, target.angle);
            target.rangeFrom = secA < secB ? neutralAngle : center;
        }
    }

    /// <summary>
    /// Projects the swipe onto the direction to the target. With the target at (2,0) and a swipe of
    /// (1,1), the move vector is (1,0).
    /// </summary>
    private Tuple<TileView, Vector2> CalculateMoveTargetAndVector(Vector2 tileViewPosition, TileView target, Vector2 swipeVector)
    {
        var moveVector = (Vector2)target.rootTransform.position - tileViewPosition;
        moveVector = Vector3.Project(swipeVector, moveVector);
        return new Tuple<TileView, Vector2>(target, moveVector);
    }

    /// <summary>
    /// Clamps the direction-scaled offsetVector to the swipe's length along it, which is distance
    /// times the cosine of the angle between them. Example: distance (3,4) and offset (2,0) give
    /// 5·0.6 = 3, so the result stays (2,0).
    /// </summary>
    private Vector2 GetMovementVector(Vector2 aPosition, Vector2 tileViewPosition, Point2D direction)
    {
        var distance = aPosition - tileViewPosition;
        var offset = new Vector2(direction.x * offsetVector.x, direction.y * offsetVector.y);

        float distanceMagnitude = distance.magnitude;
        float vectorAngle = Vector2.Angle(distance, offset);
        float adjacentMagnitude = distanceMagnitude * Mathf.Cos(vectorAngle * Mathf.Deg2Rad);
        return Vector2.ClampMagnitude(offset, adjacentMagnitude);
    }

    /// <summary>
    /// During a drag toward another tile, asks that tile to RaycastHit when the tip is close enough
    /// or has gone past. Example with snapRange 0.75: tiles 2 apart and a tip 0.4 from the target
    /// give 0.2, below 0.25, so it fires.
    /// </summary>
    private void Update()
    {
        if (isMoving)
        {
            float distanceA = 0;
            float distanceB = 0;
            TileView movingTargetTileView = null;
            if (savedTargetTileID != -1 && savedTargetTileID != tileView.id)
            {
                foreach (var connection in tileView.connections)
                {
                    if (connection.id == savedTargetTileID)
                    {
                        movingTargetTileView = connection;
                    }
                }

                distanceA = (movingTargetTileView.transform.position - tileView.transform.position).magnitude;

                distanceB = (movingTargetTileView.transform.position - transform.position).magnitude;

                if ((distanceB / distanceA < 1 - snapRange) || distanceB / distanceA >= 1.5f)
                    movingTargetTileView.RaycastHit();
            }
        }
    }

    /// <summary>
    /// Rebinds the tip to its new tile after a step. A normal step enters Moved and remembers the
    /// target. A simple undo ends the drag, snaps back without a refresh and shrinks the trail from
    /// the new tile back to the old one. It returns 0.
    /// </summary>
    public float Move(TileView tileView, int targetTileID, bool simpleUndo)
    {

        oldTileView = this.tileView;
        this.tileView = tileView;

        if (!simpleUndo)
        {
            state = TileViewState.Moved;
            savedTargetTileID = targetTileID;
        }
        else
        {
            state = TileViewState.Idle;
            savedTargetTileID = -1;
            isMoving = false;
            SnapEndMovement(false);

            TrailView trail = tileView.GetExistingTrailView(oldTileView.id, false);
            if (trail != null) trail.Deactivate();
        }
        return 0f;
    }

    /// <summary>
    /// Sector data for GetMoveTargetAndVector: a connection, its direction angle and the bounds set
    /// by FindAndSetTargetRange.
    /// </summary>
    private class TargetWithAngleRange
    {
        public TileView tileView;
        public DegAngle angle;
        public DegAngle rangeFrom;
        public DegAngle rangeTo;

        public TargetWithAngleRange(TileView tileView, DegAngle angle)
        {
            this.tileView = tileView;
            this.angle = angle;
        }
    }

    /// <summary>
    /// Setting locked before ending input keeps OnInputEnded from restarting the call-to-action
    /// pulse.
    /// </summary>
    public void Lock()
    {
        locked = true;
        OnInputEnded(default(Vector2));
        EndCTAAnimation();
    }

    /// <summary>
    /// Pulses the sprite between 0.9 and 1.1 scale forever; DOKill first stops any earlier pulse.
    /// </summary>
    private void AnimateCTA()
    {
        spriteTransform.DOKill();
        spriteTransform.localScale = Vector3.one * 0.9f;
        spriteTransform.DOScale(1.1f, AnimationConstants.TIP_CTA_DURATION).SetLoops (-1, LoopType.Yoyo);
    }

    private void EndCTAAnimation()
    {
        spriteTransform.DOKill();
        spriteTransform.localScale = Vector3.one;
    }

    /// <summary>
    /// Returns 0 either way, since FadeIn returns 0.
    /// </summary>
    public float Spawn()
    {
        if (active)
            return FadeIn(AnimationConstants.TRANSITION_DURATION, Ease.InOutSine);
        else
            return 0;
    }

    /// <summary>
    /// Locks input before tinting to the win colour.
    /// </summary>
    public float AnimateWin(Color color)
    {
        Lock();
        spriteRenderer.DOKill();
        spriteRenderer.DOColor(color, 0.1F);
        return 0f;
    }

    /// <summary>
    /// The instant path sets alpha directly, and the tween path fades alpha only.
    /// </summary>
    public void FadeOut(float duration, Ease ease, bool instantenous = false)
    {
        spriteRenderer.DOKill();
        if (instantenous)
        {
            var color = spriteRenderer.color;
            color.a = 0f;
            spriteRenderer.color = color;
        }
        else
        {
            spriteRenderer
                .DOFade(0.0f, duration)
                .SetEase(ease);
        }
    }

    /// <summary>
    /// Removes the handlers added in InitializeSwipeController.
    /// </summary>
    protected override void OnDestroy()
    {
        if (swipeController != null)
        {
            swipeController.OnSwipeStart -= OnInputStart;
            swipeController.OnSwipe -= OnInput;
            swipeController.OnSwipeEnded -= OnInputEnded;
            swipeController.OnTap -= OnTap;
        }

        base.OnDestroy();
    }
}
