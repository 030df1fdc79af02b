/*
 * Interactive sprite button that turns screen touch phases into a pressed state, sounds and a
 * caller action. The first InitButton registers InternalStateChangedCallback with the current
 * screen for every phase. A down press marks the button pressed and plays the down sound. A
 * release while pressed and enabled plays the up sound and runs the stored action. Every change of
 * the pressed state goes through ChangeState, which calls the overridable SetState for visuals and
 * then notifies StateChangedCallback. The second InitButton instead opens a screen type on
 * release, and an optional glow layer is pulsed each frame in Update.
 */
using System;
using UnityEngine;

public class MGButton : MGBaseObject
{
    /// <summary>
    /// Invoked by ChangeState with the new pressed value, after Pressed and the visuals have been
    /// updated.
    /// </summary>
    public System.Action<bool> StateChangedCallback;

    private System.Action<MGUIInteraction> internalPressedCallback;
    
    public bool Pressed { get; private set; }

    public BoxCollider collider { get; private set; }

    /// <summary>
    /// Reads false while collider is null, so before InitButton runs, non-forced ChangeState calls
    /// are ignored.
    /// </summary>
    public bool enabled
    {
        get
        {
            return collider != null && collider.enabled;
        }
        set
        {
            if (collider != null) collider.enabled = value;
        }
    }

    public MGTextField label;

    private System.Type _destination;

    public MGButton()
    {
    }

    public virtual void InitButton(System.Action<MGUIInteraction> callback, string stringVal, int intVal, float bcExpand = 1.0f)
    {
        internalPressedCallback = callback;
        MGMenuSystem.instance.getCurrentScreen().setObjectInteraction(this, InternalStateChangedCallback, MGUIInteraction.interactionPhase.all, bcExpand, stringVal, intVal);
        collider = GetComponent<BoxCollider>();
        // With no action the collider is disabled, so enabled reads false and a release never
        // fires anything.
        if (callback == null)
            collider.enabled = false;        
    }
    

    /// <summary>
    /// Registers only the up phase, so this overload gives no pressed frame or down sound. It never
    /// looks up collider, so enabled reads false here.
    /// </summary>
    public virtual void InitButton(Type destination, string stringVal, int intVal, float bcExpand = 1.0f)
    {
        _destination = destination;
        _uiScreen.setObjectInteraction(this, goToDestination, MGUIInteraction.interactionPhase.up, bcExpand, stringVal, intVal);
    }

    MGBaseObject _pulseGlowLayer;
    /// <summary>
    /// Accumulated sine phase; _pulseSinF is the per-frame step and _pulseSinA the peak colour
    /// multiplier.
    /// </summary>
    float _pulseSin;
    float _pulseSinF;
    float _pulseSinA;
    Color _pulseColor = Color.white;
    /// <summary>
    /// Builds a second sprite from the same sprite name with its own additive material and the
    /// button's texture, parented to the button and set 5 units back along z. If the shader is not
    /// found, only an error is logged and Update skips the pulse.
    /// </summary>
    public void addPulseGlowEffect(float sinFreq, float strength, Color? inColor = null)
    {
        Shader pulseMatShader = Shader.Find("Custom/MGBasic_VColor_TexAdd");
        if (pulseMatShader != null)
        {
            _pulseSinF = sinFreq;
            _pulseSinA = strength;
            if (!inColor.HasValue) inColor = Color.white;
            _pulseColor = inColor.Value;


            _pulseGlowLayer = createSprite(spriteData.spriteName);
            _pulseGlowLayer.GetComponent<Renderer>().sharedMaterial = new Material(pulseMatShader);
            _pulseGlowLayer.GetComponent<Renderer>().sharedMaterial.shader = pulseMatShader;
            _pulseGlowLayer.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", GetComponent<Renderer>().material.GetTexture("_MainTex"));
            _pulseGlowLayer.transform.parent = transform;
            _pulseGlowLayer.transform.position = transform.position + new Vector3(0, 0, -5);
        }
        else
        {
            Debug.LogError("@@@ ERROR: addPulseGlowEffect() > couldn't find the MG basic tex add shader, ignoring call");           
        }
    }

    private void goToDestination(MGUIInteraction uii)
    {
        if (soundUp != string.Empty)
            MGSoundManager.instance.playSoundByName(soundUp);
        else
            MGSoundManager.instance.playGenericUIBtnUp();

        MGMenuSystem.instance.openUIScreen(_destination);
    }

    private void InternalStateChangedCallback(MGUIInteraction interaction)
    {
        if (interaction.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            // Repeated down events while already pressed do not replay the sound.
            if (!Pressed)
            {
                if (soundDown != string.Empty)
                    MGSoundManager.instance.playSoundByName(soundDown);
                else
                    MGSoundManager.instance.playGenericUIBtnDown();

                ChangeState(true);
            }
        }
        if (interaction.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            // The action fires only if the press started on this button. The up sound plays only
            // when there is an action to run.
            if (Pressed && enabled)
            {
                if (internalPressedCallback != null)
                {
                    if (soundUp != string.Empty)
                        MGSoundManager.instance.playSoundByName(soundUp);
                    else
                        MGSoundManager.instance.playGenericUIBtnUp();
                }
                if (internalPressedCallback != null) internalPressedCallback(interaction);
            }
            // Forced release, so the pressed frame is cleared even if the button was disabled
            // mid-press.
            if (Pressed) ChangeState(false, true);
        }
        // Releasing or pressing outside cancels the press without firing the action.
        if (interaction.currentPhase == MGUIInteraction.interactionPhase.upOutside || interaction.currentPhase == MGUIInteraction.interactionPhase.downOutside)
        {
            if (Pressed) ChangeState(false, true);
        }
    }

    /// <summary>
    /// Without force, calls are ignored when the button is disabled or already in the requested
    /// state. Force bypasses both checks, so it always re-applies visuals and notifies.
    /// </summary>
    public void ChangeState(bool pressed, bool force = false)
    {
        if (!force)
        {
            if (!enabled) return;
            if (Pressed == pressed) return;
        }
        Pressed = pressed;
        SetState(pressed);
        if (StateChangedCallback != null) StateChangedCallback(pressed);
    }

    protected virtual void SetState(bool pressed)
    {
        // Sprite frame 0 shows released, frame 1 shows pressed.
        setCurrentFrame(pressed == false ? 0 : 1);
    }

    public void ResetState()
    {
        ChangeState(false, true);
    }

    public override void Update()
    {
        base.Update();

        if (_pulseGlowLayer != null)
        {
            // Phase advances once per frame, so pulse speed follows the frame rate. (sin+1)/2 runs
            // from 0 to 1, so a strength of 0.8 swings the colour multiplier between 0 and 0.8.
            _pulseSin += _pulseSinF;
            float a = ((Mathf.Sin(_pulseSin) + 1) / 2) * _pulseSinA;
            MGMeshUtil.setMeshColor(_pulseGlowLayer, _pulseColor * a);
        }
    }
}
