/*
 * Places the visual skin for a track obstacle or pickup and resolves what happens when the player
 * or its magnet collider touches it. Start caches the player's CSBuffScript and builds the skin: a
 * child carrying a CSObstacleSubColliderScript that points back here, plus a glow effect and
 * bobbing tween for item and creature types. OnCollision routes by the other collider's layer, and
 * magnet contact pulls gold in. Player contact either flings the obstacle away when
 * CheckObstacleInvalid allows it, or updates mission counters and combo and applies the type's
 * effect before destroying the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

[AddComponentMenu("SlidingAngel/CSObstacleScript")]
public class CSObstacleScript : MonoBehaviour
{
    public enum OBSTACLE_TYPE
    {
        NONE,
        GOLD,
        DOUBLE_SCORE,
        MAGNET,
        WING,
        BUBBLE,
        ROCKET,
        OCTOPUS,
        JELLYFISH,
        TORTOISE,
        CROCODILE,
        SEABALL,
        STELE,
        UFOLIGHT,
        ICE,
        TURORIAL
    }
    
    public GameObject m_skinPrefab;
    public OBSTACLE_TYPE m_type = OBSTACLE_TYPE.NONE;   //type
    public GameObject m_creativeSkinPrefab;
    public GameObject m_artSkinPrefab;
    public GameObject m_moeSkinPrefab;
    public GameObject m_sexySkinPrefab;


    /// <summary>
    /// Cached in Start from the object tagged "GamePlayer". HandlePlayerCollision uses it without a
    /// null check, so a tagged player must exist when Start runs.
    /// </summary>
    private CSBuffScript m_buffScript = null;

    //for tutorial
    public float        m_tutorialTime = 0.0f;
    /// <summary>
    /// Tutorial fields passed to CSHUDScript.TutorialHint when a TURORIAL obstacle is touched.
    /// </summary>
    public string       m_tutorailHint = string.Empty;
    public CSTutorialHintScript.UI_POINTER  m_tutorialPointer = CSTutorialHintScript.UI_POINTER.MAX;

    private void Start() 
    {
        GameObject goPlayer = GameObject.FindGameObjectWithTag("GamePlayer");
        if (goPlayer != null)
        {
            m_buffScript = goPlayer.GetComponent<CSBuffScript>();
        }

        Initialize();
    }

    private void Update() 
    {
        // Gold spins 200 degrees per second about its local Y axis.
        if (m_type == OBSTACLE_TYPE.GOLD)
        {
            this.transform.Rotate(0, 200 * Time.deltaTime, 0);
        }
    }

    void Initialize()
    {
        // For gold, the skin comes from the selected referee's preferred attribute; any other
        // attribute keeps the inspector-assigned m_skinPrefab.
        if (m_type == OBSTACLE_TYPE.GOLD)
        {
            CSDataBaseScript.CSRefereeData selectedReferee = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);

            switch (selectedReferee.m_Prefer)
            {
            case CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE:
                m_skinPrefab = m_creativeSkinPrefab;
                break;
            case CSGlobalDefineScript.ATTRIBUTE_TYPE.ART:
                m_skinPrefab = m_artSkinPrefab;
                break;
            case CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE:
                m_skinPrefab = m_moeSkinPrefab;
                break;
            case CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY:
                m_skinPrefab = m_sexySkinPrefab;
                break;
            }
        }

        // Returning here leaves the obstacle with no skin child and no
        // CSObstacleSubColliderScript.
        if (m_skinPrefab == null)
        {
            return;
        }

        // Instantiated at the obstacle's pose and parented to it, so the skin follows the bobbing
        // tween.
        GameObject goSkin = Instantiate(m_skinPrefab, transform.position, transform.rotation) as GameObject;
        if (goSkin != null)
        {
            goSkin.transform.parent = this.transform;

            // The collider layer and CSObstacleSubColliderScript go on the first MeshFilter found
            // in the skin, searching from the root itself. If the skin has no MeshFilter, they go
            // on the skin root.
            MeshFilter mf = goSkin.GetComponentInChildren<MeshFilter>();
            
            CSObstacleSubColliderScript subCollider;
            if (mf != null)
            {
                mf.gameObject.layer = (int)CSGlobalDefineScript.LAYER.OBSTACLECOLLIDER;
                subCollider = mf.gameObject.AddComponent<CSObstacleSubColliderScript>();
            }
            else
            {
                goSkin.layer = (int)CSGlobalDefineScript.LAYER.OBSTACLECOLLIDER;
                subCollider = goSkin.AddComponent<CSObstacleSubColliderScript>();
            }

            subCollider.m_parent = this;
            
            switch (m_type)
            {
            case OBSTACLE_TYPE.TURORIAL:
                {
                    // Tutorial triggers stay collidable but invisible; only the skin root's
                    // renderer is disabled.
                    goSkin.renderer.enabled = false;
                }
                break;
            case OBSTACLE_TYPE.DOUBLE_SCORE:
            case OBSTACLE_TYPE.MAGNET:
            case OBSTACLE_TYPE.WING:
            case OBSTACLE_TYPE.BUBBLE:
            case OBSTACLE_TYPE.ROCKET:
                // The returned effect object replaces goSkin and is set 0.3 up with no rotation in
                // local space.
                goSkin = CSEffectManagerScript.PlayEffect(CSEffectManagerScript.EFFECT.BUFF_IN_OBSTACLE, goSkin.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D);
                goSkin.transform.localPosition = new Vector3(0, 0.3f, 0);
                goSkin.transform.localRotation = Quaternion.identity;
                // An endless linear yoyo moves the whole obstacle 0.5 units along its up axis and
                // back each second. The random 0–1 s delay keeps neighbouring items out of step.
                // Both collision handlers kill this tween before moving or destroying the object.
                HOTween.To(this.transform, 1.0f, new TweenParms().Delay(UnityEngine.Random.Range(0.0f, 1.0f)).Prop("position", transform.up * 0.5f, true).Loops(-1, LoopType.Yoyo).Ease(EaseType.Linear));
                break;
            case OBSTACLE_TYPE.OCTOPUS:
            case OBSTACLE_TYPE.JELLYFISH:
            case OBSTACLE_TYPE.TORTOISE:
            case OBSTACLE_TYPE.CROCODILE:
                goSkin = CSEffectManagerScript.PlayEffect(CSEffectManagerScript.EFFECT.GOOD_ITEM_IN_OBSTACLE, goSkin.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D);
                goSkin.transform.localPosition = new Vector3(0, 0.3f, 0);
                goSkin.transform.localRotation = Quaternion.identity;
                HOTween.To(this.transform, 1.0f, new TweenParms().Delay(UnityEngine.Random.Range(0.0f, 1.0f)).Prop("position", transform.up * 0.5f, true).Loops(-1, LoopType.Yoyo).Ease(EaseType.Linear));
                break;
            }
        }
    }

    /// <summary>
    /// Collisions on any layer other than these two are ignored.
    /// </summary>
    public void OnCollision(Collider other, Collider source)
    {
        switch (other.gameObject.layer)
        {
        case (int)CSGlobalDefineScript.LAYER.MAGNET_COLLIDER:
            HandleMagnetCollision(other, source);
            break;
        case (int)CSGlobalDefineScript.LAYER.PLAYER:
            HandlePlayerCollision(other, source);
            break;
        }
    }

    void HandleMagnetCollision(Collider other, Collider source)
    {
        // Only gold reacts to the magnet collider; other types are left untouched.
        if (m_type == OBSTACLE_TYPE.GOLD)
        {
            // Disabling source stops repeat contacts while the gold flies in.
            source.enabled = false;
            HOTween.Kill(transform);
            OnGold(other, true);
        }
    }

    void HandlePlayerCollision(Collider other, Collider source)
    {
        if (m_type == OBSTACLE_TYPE.TURORIAL)
        {
            // source is disabled so the hint fires only once.
            source.enabled = false;
            CSHUDScript.TutorialHint(m_tutorialTime, m_tutorailHint, m_tutorialPointer);
            return;
        }

        // With the magnet buff active, gold touching the player is skipped here and keeps its
        // collider enabled.
        if (m_buffScript.IsBuffExist(CSBuffScript.BUFF_TYPE.MAGNET) && m_type == OBSTACLE_TYPE.GOLD)
        {
            return;
        }

        // From here every type disables source and stops the bobbing tween before being flung or
        // handled, so each obstacle is resolved once.
        source.enabled = false;
        HOTween.Kill(transform);

        // 判斷是否有無敵buff，無敵就飛出並刪除
        if (m_buffScript.CheckObstacleInvalid(m_type))
        {
            FlyAndDestroy(other);
        }
        else
        {
            // Harmful types count a hit, zero the combo and play the fail sound, and the four buff
            // pickups count an item. Gold and DOUBLE_SCORE count neither.
            switch (m_type)
            {
            case OBSTACLE_TYPE.OCTOPUS:
            case OBSTACLE_TYPE.JELLYFISH:
            case OBSTACLE_TYPE.TORTOISE:
            case OBSTACLE_TYPE.CROCODILE:
            case OBSTACLE_TYPE.SEABALL:
            case OBSTACLE_TYPE.STELE:
            case OBSTACLE_TYPE.UFOLIGHT:
            case OBSTACLE_TYPE.ICE:
                CSMissionScript.Instance.m_hitObstacleCount++;
                CSSaveDataScript.m_GameplayCombo = 0;
                CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.FAILL);
                //HUD需要interupt combo
                CSHUDScript.DisableCombo();
                break;
            case OBSTACLE_TYPE.MAGNET:
            case OBSTACLE_TYPE.WING:
            case OBSTACLE_TYPE.BUBBLE:
            case OBSTACLE_TYPE.ROCKET:
                CSMissionScript.Instance.m_getItemCount++;
                break;
            }

            // NONE and TURORIAL have no handler, so a NONE obstacle just loses its collider and
            // tween.
            switch (m_type)
            {
            case OBSTACLE_TYPE.GOLD:
                OnGold(other);
                break;
            case OBSTACLE_TYPE.DOUBLE_SCORE:
                OnDoubleScore(other);
                break;
            case OBSTACLE_TYPE.MAGNET:
                OnMagnet(other);
                break;
            case OBSTACLE_TYPE.WING:
                OnWing(other);
                break;
            case OBSTACLE_TYPE.BUBBLE:
                OnBubble(other);
                break;
            case OBSTACLE_TYPE.ROCKET:
                OnRocket(other);
                break;
            case OBSTACLE_TYPE.OCTOPUS:
                OnOctopus(other);
                break;
            case OBSTACLE_TYPE.JELLYFISH:
                OnJellyfish(other);
                break;
            case OBSTACLE_TYPE.TORTOISE:
                OnTortoise(other);
                break;
            case OBSTACLE_TYPE.CROCODILE:
                OnCrocodile(other);
                break;
            case OBSTACLE_TYPE.SEABALL:
                OnSeaBall(other);
                break;
            case OBSTACLE_TYPE.STELE:
                OnStele(other);
                break;
            case OBSTACLE_TYPE.ICE:
                OnIce(other);
                break;
            case OBSTACLE_TYPE.UFOLIGHT:
                OnUFOLight(other);
                break;
            }
        }
    }

    void OnGold(Collider other, bool moveToOther = false)
    {
        // A magnet pickup animates the gold to the player first. The direct path below credits the
        // coin at once and leaves the effect for 1 s. It then tweens the gold 5 units up with a
        // 900 degree spin over 0.5 s before destroying it.
        if(moveToOther)
        {
            StartCoroutine(SuckGold(other));
            return;
        }

        CSHUDScript.AddCoin();
        CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.COIN, transform.position);

        GameObject goEffect = CSEffectManagerScript.PlayEffect(CSEffectManagerScript.EFFECT.GET_GOLD, other.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D);
        Destroy(goEffect, 1.0f);

        HOTween.To(transform, 0.5f, new TweenParms().AutoKill(true).Prop("position", transform.up * 5.0f, true).Prop("rotation", new Vector3(0, 900, 0), true).Ease(EaseType.Linear).OnComplete(delegate(){Destroy(gameObject);}));
    }

    IEnumerator SuckGold(Collider other)
    {
        // t gains 4 per second, so the flight takes about 0.25 s, and clamping to 1 makes the last
        // frame land exactly on the target. The target is read each frame as the player's position
        // plus one unit up, so the gold follows a moving player.
        float t = 0;
        Vector3 startPos = transform.position;
        // gold fly into player
        while(t < 1.0f)
        {
            t += Time.deltaTime * 4;
            if(t > 1.0f)
            {
                t = 1.0f;
            }
            transform.position = Vector3.Slerp(startPos, other.transform.position + Vector3.up, t);
            transform.Rotate(0, 1440 * Time.deltaTime, 0);

            yield return 0;
        }
        CSHUDScript.AddCoin();
        CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.COIN, transform.position);
        
        GameObject goEffect = CSEffectManagerScript.PlayEffect(CSEffectManagerScript.EFFECT.GET_GOLD, other.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D);
        Destroy(goEffect, 1.0f);

        Destroy(transform.gameObject);
    }

    void OnMagnet(Collider other)
    {
        // Destroy only takes effect after the current frame, so the AddBuff call after it still
        // runs; the same order holds in every handler below.
        Destroy(gameObject);
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.MAGNET, false);
    }
    
    void OnWing(Collider other)
    {
        Destroy(gameObject);
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.WING, false);
    }
    
    void OnBubble(Collider other)
    {
        Destroy(gameObject);
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.BUBBLE, false);
    }
    
    void OnDoubleScore(Collider other)
    {
        Destroy(gameObject);
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.DOUBLE_SCORE, false);
    }

    /// <summary>
    /// Creature hits play their own sound at the player's position, then the selected angel's
    /// reaction through PlayAngelSoundWhenHitBadItem, then add the matching buff.
    /// </summary>
    void OnOctopus(Collider other)
    {
        Destroy(gameObject);
        CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.OCTOPUS, other.transform.position);
        PlayAngelSoundWhenHitBadItem();
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.OCTOPUS, false);
    }

    void OnJellyfish(Collider other)
    {
        Destroy(gameObject);
        CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.JELLYFISH, other.transform.position);
        PlayAngelSoundWhenHitBadItem();
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.JELLYFISH, false);
    }

    void OnTortoise(Collider other)
    {
        Destroy(gameObject);
        CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.TURTLE, other.transform.position);
        PlayAngelSoundWhenHitBadItem();
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.TORTOISE, false);
    }

    /// <summary>
    /// Sea ball, stele, ice and UFO light play the angel scream directly instead of calling
    /// PlayAngelSoundWhenHitBadItem.
    /// </summary>
    void OnSeaBall(Collider other)
    {
        Destroy(gameObject);
        CSAngelScript.PlayAngelSound(CSGlobalDefineScript.SOUND.ANGEL01_SCREAM);
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.SEABALL, false);
    }
    
    void OnStele(Collider other)
    {
        Destroy(gameObject);
        CSAngelScript.PlayAngelSound(CSGlobalDefineScript.SOUND.ANGEL01_SCREAM);
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.STELE, false);
    }
    
    void OnIce(Collider other)
    {
        Destroy(gameObject);
        CSAngelScript.PlayAngelSound(CSGlobalDefineScript.SOUND.ANGEL01_SCREAM);
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.ICE, false);
    }
    
    void OnUFOLight(Collider other)
    {
        Destroy(gameObject);
        CSAngelScript.PlayAngelSound(CSGlobalDefineScript.SOUND.ANGEL01_SCREAM);
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.UFOLIGHT, false);
    }
    
    void OnRocket(Collider other)
    {
        Destroy(gameObject);
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.ROCKET, false);
    }

    void OnCrocodile(Collider other)
    {
        Destroy(gameObject);
        CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.TURTLE, other.transform.position);
        PlayAngelSoundWhenHitBadItem();
        m_buffScript.AddBuff(CSBuffScript.BUFF_TYPE.CROCODILE, false);
    }

    void FlyAndDestroy(Collider other)
    {
        // Reuses an existing Rigidbody or adds one, then pushes the obstacle away from the player
        // with force 1000 and torque 5000 about Y. The object is destroyed after 0.5 s. If both
        // positions coincide, the direction normalizes to zero and only the spin applies.
        Rigidbody body = this.rigidbody;
        if(body == null)
        {
            body = gameObject.AddComponent<Rigidbody>();
        }
        Vector3 path = transform.position - other.transform.position;
        body.AddForce(path.normalized * 1000.0f);
        body.AddTorque(0, 5000, 0);
        Destroy(gameObject, 0.5f);
    }

    void PlayAngelSoundWhenHitBadItem()
    {
        // Only the three listed angel types have a sound; any other selection plays nothing.
        if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01)
        {
            CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.ANGEL01_AFTER_DROP_ITEM);
        }
        else if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02)
        {
            CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.ANGEL02_AFTER_DROP_ITEM);
        }
        else if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03)
        {
            CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.ANGEL03_AFTER_DROP_ITEM);
        }
    }
}
