/*
 * Drives the rider's legacy Animation clips from a single state value. Awake looks up seven clips
 * by name and puts them all on layer 0. Each Do method switches the state and cross-fades to its
 * clip, and ignores a call that repeats the current state. Cancel methods act only when the state
 * matches their own: most stop their clip and reset to NONE, while forward and reverse are wound
 * back by running the clip at speed -1 with the state kept. FixedUpdate stops everything once the
 * player is reported killed.
 */
using UnityEngine;

public class PlayerCharacterAnimation : MonoBehaviour
{
    public enum ePlayerAnimState
    {
        NONE,
        IDLE,
        FORWARD,
        REVERSE,
        TILT_FORWARD,
        TILT_BACKWARD,
        CHAR_SELECT,
        JUMP
    }

    /// <summary>
    /// The clip currently in control, or NONE after a cancel or CancelAllAnimation. Do methods
    /// compare against it to skip repeat calls, and Cancel methods act only when it matches their
    /// own state.
    /// </summary>
    private PlayerCharacterAnimation.ePlayerAnimState animState;
    public GameObject bikeGameobject;
    private AnimationState idleAnimation;
    private AnimationState forwardAnimation;
    private AnimationState reverseAnimation;
    private AnimationState tiltForwardAnimation;
    private AnimationState tiltBackwardAnimation;
    private AnimationState charSelectAnimation;
    private AnimationState jumpAnimation;
    public float idleMaxTime = 2f;

    /// <summary>
    /// Read-only, so callers can check the state but must go through the Do and Cancel methods to
    /// change it.
    /// </summary>
    public PlayerCharacterAnimation.ePlayerAnimState AnimState
    {
      get
      {
        return this.animState;
      }
    }

    private void Awake()
    {
        // Each string must match a clip on this object's Animation component, since the states are
        // looked up by name once here and cached. Idle and character select use PingPong so they
        // loop back and forth, while the other five use ClampForever and hold their last frame.
        // All share layer 0, so a CrossFade to one fades out whichever other clip is playing.
        this.idleAnimation = base.animation["idle"];
        this.idleAnimation.wrapMode = WrapMode.PingPong;
        this.idleAnimation.layer = 0;
        this.forwardAnimation = base.animation["foward"];
        this.forwardAnimation.wrapMode = WrapMode.ClampForever;
        this.forwardAnimation.layer = 0;
        this.reverseAnimation = base.animation["reverse"];
        this.reverseAnimation.wrapMode = WrapMode.ClampForever;
        this.reverseAnimation.layer = 0;
        this.tiltForwardAnimation = base.animation["tilt_front"];
        this.tiltForwardAnimation.wrapMode = WrapMode.ClampForever;
        this.tiltForwardAnimation.layer = 0;
        this.tiltBackwardAnimation = base.animation["tilt_back"];
        this.tiltBackwardAnimation.wrapMode = WrapMode.ClampForever;
        this.tiltBackwardAnimation.layer = 0;
        this.charSelectAnimation = base.animation["character_selection"];
        this.charSelectAnimation.wrapMode = WrapMode.PingPong;
        this.charSelectAnimation.layer = 0;
        this.jumpAnimation = base.animation["jump"];
        this.jumpAnimation.wrapMode = WrapMode.ClampForever;
        this.jumpAnimation.layer = 0;
    }
    private void Start()
    {
    }

    private void Update()
    {
}

    private void FixedUpdate()
    {
        // Checked every physics step: while the life status stays KILLED, this keeps stopping all
        // clips and holding the state at NONE.
        if (GameManager.instance.GetGamePlayerManager().LifeStatus() == GamePlayerManager.eLifeStatus.KILLED)
        {
            CancelAllAnimation();
        }
    }

    public void DoIdleAnimation()
    {
        // A repeat call returns here, so a clip that is already playing is not started over by
        // another CrossFade.
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.IDLE)
            return;
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.IDLE;
        this.idleAnimation.enabled = true;
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.NONE)
            this.animation.Play(this.idleAnimation.name);
        else
            this.animation.CrossFade(this.idleAnimation.name);
    }

    public void CancelIdleAnimation()
    {
        if (this.animState != PlayerCharacterAnimation.ePlayerAnimState.IDLE)
            return;
        // Only the idle clip is stopped, and the state goes to NONE so the next Do call is not
        // taken as a repeat.
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.NONE;
        this.animation.Stop(this.idleAnimation.name);
    }

    public void DoForwardAnimation()
    {
        // A cancelled clip still in its state plays forward again.
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.FORWARD && GroundDetection.isAllWheelOnGround)
            this.forwardAnimation.speed = 1f;
        // Returns with state and clip untouched when the wheels are not all on the ground. When
        // already FORWARD, it also returns, after the speed fix above, so a wound-back clip
        // carries on from its current time rather than restarting.
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.FORWARD || GroundDetection.isAllWheelOnGround==false)
            return;
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.FORWARD;
        this.forwardAnimation.enabled = true;
        this.forwardAnimation.speed = 1f;
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.NONE)
            this.animation.Play(this.forwardAnimation.name);
        else
            this.animation.CrossFade(this.forwardAnimation.name);
    }

    /// <summary>
    /// Unlike the tilt and jump cancels, the state stays FORWARD and the clip is not stopped: speed
    /// -1 plays it backward toward its first frame.
    /// </summary>
    public void CancelForwardAnimation()
    {
        if (this.animState != PlayerCharacterAnimation.ePlayerAnimState.FORWARD)
            return;
        
        this.forwardAnimation.speed = -1f;
        
    }

    public void DoReverseAnimation()
    {
        // Same rule as DoForwardAnimation: a wound-back reverse clip is set to speed 1 again only
        // while all wheels are on the ground.
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.REVERSE && GroundDetection.isAllWheelOnGround)
            this.reverseAnimation.speed = 1f;
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.REVERSE || GroundDetection.isAllWheelOnGround==false)
            return;
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.REVERSE;
        this.reverseAnimation.enabled = true;
        // Speed is reset here because CancelReverseAnimation leaves it at -1.
        this.reverseAnimation.speed = 1f;
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.NONE)
            this.animation.Play(this.reverseAnimation.name);
        else
            this.animation.CrossFade(this.reverseAnimation.name);
    }

    public void CancelReverseAnimation()
    {
        if (this.animState != PlayerCharacterAnimation.ePlayerAnimState.REVERSE)
            return;
        
        // The clip is wound back while the state stays REVERSE, so a later DoReverseAnimation can
        // resume it.
        this.reverseAnimation.speed = -1f;
        
    }

    /// <summary>
    /// Only FORWARD and REVERSE are wound back; a tilt, idle, jump or character select state is
    /// left as it is.
    /// </summary>
    public void CancelMoveTiltAnimation()
    {
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.FORWARD)
        {
            this.CancelForwardAnimation();
        }
        else
        {
            if (this.animState != PlayerCharacterAnimation.ePlayerAnimState.REVERSE)
                return;
            this.CancelReverseAnimation();
        }
    }

    public void DoTiltForwardAnimation()
    {
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.TILT_FORWARD)
            return;
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.TILT_FORWARD;
        this.tiltForwardAnimation.enabled = true;
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.NONE)
            this.animation.Play(this.tiltForwardAnimation.name);
        else
            this.animation.CrossFade(this.tiltForwardAnimation.name);
    }

    public void CancelTiltForwardAnimation()
    {
        // Returns unless this clip is the current one, so a cancel that arrives after another Do
        // call does not stop the newer clip.
        if (this.animState != PlayerCharacterAnimation.ePlayerAnimState.TILT_FORWARD)
            return;
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.NONE;
        this.animation.Stop(this.tiltForwardAnimation.name);
    }

    public void DoTiltBackwardAnimation()
    {
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.TILT_BACKWARD)
            return;
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.TILT_BACKWARD;
        this.tiltBackwardAnimation.enabled = true;
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.NONE)
            this.animation.Play(this.tiltBackwardAnimation.name);
        else
            this.animation.CrossFade(this.tiltBackwardAnimation.name);
    }

    public void CancelTiltBackwardAnimation()
    {
        if (this.animState != PlayerCharacterAnimation.ePlayerAnimState.TILT_BACKWARD)
            return;
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.NONE;
        this.animation.Stop(this.tiltBackwardAnimation.name);
    }

    public void DoCharSelectAnimation()
    {
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.CHAR_SELECT)
            return;
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.CHAR_SELECT;
        this.charSelectAnimation.enabled = true;
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.NONE)
            this.animation.Play(this.charSelectAnimation.name);
        else
            this.animation.CrossFade(this.charSelectAnimation.name);
    }

    public void CancelCharSelectAnimation()
    {
        if (this.animState != PlayerCharacterAnimation.ePlayerAnimState.CHAR_SELECT)
            return;
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.NONE;
        this.animation.Stop(this.charSelectAnimation.name);
    }

    public void DoJumpAnimation()
    {
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.JUMP)
            return;
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.JUMP;
        this.jumpAnimation.enabled = true;
        if (this.animState == PlayerCharacterAnimation.ePlayerAnimState.NONE)
            this.animation.Play(this.jumpAnimation.name);
        else
            this.animation.CrossFade(this.jumpAnimation.name, 0.1f);
    }

    public void CancelJumpAnimation()
    {
        if (this.animState != PlayerCharacterAnimation.ePlayerAnimState.JUMP)
            return;
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.NONE;
        this.animation.Stop(this.jumpAnimation.name);
    }

    /// <summary>
    /// Has no state guard: it resets to NONE and stops every clip on the component, including the
    /// forward and reverse clips that the other cancels only wind back.
    /// </summary>
    public void CancelAllAnimation()
    {
        this.animState = PlayerCharacterAnimation.ePlayerAnimState.NONE;
        this.animation.Stop();
    }
}
