/*
 * Charges a meter over time and, once it is full, shows a button that starts the overdrive. The
 * turret gets weapon buffs for the effect time while the meter drains. Each tuning field left at
 * -1 falls back to the OverdriveDefault singleton, which must have woken before Start.
 * SemiActivate gives a shorter buff window or a charge boost. Activate also sends Flash objects to
 * the platform's active connections.
 */
using System.Linq;
using BE;
using UnityEngine;

public class Overdrive : MonoBehaviour {
    
    /// <summary>
    /// -1 means use the OverdriveDefault value, read through the Get properties below.
    /// </summary>
    public float fullCharge = -1;
    public float chargePerSecond = -1;
    public float effectTime = -1;
    public float semiEffectTime = -1;
    public int maxJumps = -1;
    public WeaponBuff[] buffs;
    /// <summary>
    /// Has no default fallback; it is added to the charge when SemiActivate cannot extend the
    /// window.
    /// </summary>
    public float semiEffectCharge;
    
    float currentCharge;
    float currentEffectTimeLeft;
    float GetFullCharge => fullCharge != -1 ? fullCharge : OverdriveDefault.Instance.fullCharge;
    float GetEffectTime => effectTime != -1 ? effectTime : OverdriveDefault.Instance.effectTime;
    float GetChargePerSecond => chargePerSecond != -1 ? chargePerSecond : OverdriveDefault.Instance.chargePerSecond;
    float GetSemiEffectTime => semiEffectTime != -1 ? semiEffectTime : OverdriveDefault.Instance.semiEffectTime;
    int GetMaxJumps => maxJumps != -1 ? maxJumps : OverdriveDefault.Instance.maxJumps;
    State state;
    
    UIOverdriveBar UIPlate;
    GameObject activeParticlesSpawned;
    Platform platform;
    BETurret tower;
    BETurretManual manual;
    
    enum State {
        charging, active, semiactive
    }
    
    void Start() {
        UIPlate = (UIOverdriveBar)UIInGame.instance.AddHealthBar(OverdriveDefault.Instance.prefUI, transform, new Vector3(0, 4, 0));
        
        UIPlate.Shield.value = 0;
        
        UIPlate.Button.gameObject.SwitchActive(false);
        UIPlate.Button.onClick.AddListener(Activate);
        
        activeParticlesSpawned = Instantiate(OverdriveDefault.Instance.activeParticles, transform, true);
        activeParticlesSpawned.SwitchActive(false);
        
        foreach (var buff in buffs) {
            // Each buff is tagged with this component as owner; OnStopWorking later passes this
            // component to RemoveBuff.
            buff.Owner = this;
        }
        
        tower = GetComponent<BETurret>();
        manual = GetComponent<BETurretManual>();
        if (tower) {
            // The platform is needed only by StartWave, for finding connections.
            platform = tower.platform;
        }
        else {
            platform = GetComponent<Platform>();
        }

        // Overdrive speed upgrades shorten the charge, so a sum of 0.2 turns 5 into 4. The bar's
        // max is set after this, so it is the reduced charge. Without a turret there is no upgrade.
        if (tower) {
            fullCharge = GetFullCharge * (1 - TDDatabase.GetTowerType(tower.Type).GetSumUpgradeValue(WeaponBuff.Stat.overdriveSpeed));
        }
        UIPlate.Shield.maxValue = GetFullCharge;
    }
    
    void Update() {
        var showButton = false;
        
        if (state == State.charging || state == State.semiactive) {
            // With full charge 5 and 1 per second the bar fills in 5 seconds; the last step can
            // overshoot full by one frame's gain.
            if (currentCharge < GetFullCharge) {
                currentCharge += Time.deltaTime * GetChargePerSecond;
            }
            else {
                showButton = true;
            }
        }

        // The button is only offered when full and in the charging state.
        if (state == State.semiactive || state == State.active) {
            showButton = false;
        }

        if (state == State.active && GetEffectTime > 0) {
            // The drain rate is full charge over effect time, so 5 over 3 seconds drains about
            // 1.67 per second and empties as the effect ends.
            currentCharge -= Time.deltaTime * GetFullCharge / GetEffectTime;
        }
        
        if (currentEffectTimeLeft > 0) {
            currentEffectTimeLeft -= Time.deltaTime;
            if (currentEffectTimeLeft <= 0) {
                // Only an active end zeroes the charge; a semiactive end keeps what accumulated
                // meanwhile.
                if (state == State.active) currentCharge = 0;
                state = State.charging;
                OnStopWorking();
            }
        }
        
        UIPlate.Shield.value = currentCharge;
        UIPlate.Button.gameObject.SwitchActive(showButton);
    }
    
    public void Activate() {
        if (!CanActivate()) {
            return;
        }

        currentEffectTimeLeft = GetEffectTime;
        state = State.active;
        UIPlate.Button.gameObject.SwitchActive(false);
        // With an effect time of 0 no buffs or particles start; the charge resets at once, but the
        // wave and sound still happen.
        if (GetEffectTime > 0) {
            ActivateInternal();
        }
        else {
            state = State.charging;
            currentCharge = 0;
        }
        
        StartWave();
        
        BEAudioManager.SoundPlay(OverdriveDefault.Instance.activateSound);
        
        MissionEvents.instance.setEventDone("OverDriveActivated");
    }

    public bool CanActivate() {
        if (manual != null) {
            // For a manual turret, calling CanActivate already invokes the turret's own Activate.
            return manual.Activate();
        }
        return true;
    }

    public void SemiActivate() {
        // The window is only extended when less time is left than the semi time. With 1 second of
        // an active effect left and a semi time of 2, the state becomes semiactive, so its end
        // keeps the charge.
        if (currentEffectTimeLeft < GetSemiEffectTime && GetSemiEffectTime > 0) {
            if (state == State.charging) {
                // Buffs and particles start only from charging, since active and semiactive
                // already have them running.
                ActivateInternal();
            }
            currentEffectTimeLeft = GetSemiEffectTime;
            state = State.semiactive;
        }
        else if (semiEffectCharge > 0) {
            currentCharge += semiEffectCharge;
        }
    }

    void ActivateInternal() {
        activeParticlesSpawned.transform.position = transform.position;
        activeParticlesSpawned.SwitchActive(true);
        foreach (var buff in buffs) {
            // Without a turret only the particles show.
            if (tower) tower.AddBuff(buff);
        }
    }
    
    void OnStopWorking() {
        activeParticlesSpawned.SwitchActive(false);
        if (tower) tower.RemoveBuff(this);
    }

    void StartWave() {
        // One Flash is spawned per active connection, each given the jump limit.
        if (GetMaxJumps > 0 && platform != null) {
            var others = platform.GetConnections().Where(x => x.IsActive).ToArray();
            if (others.Length == 0) {
                return;
            }
            foreach (var other in others) {
                var flash = BEObjectPool.Spawn(OverdriveDefault.Instance.flash);
                var f = flash.GetComponent<Flash>();
                f.Init(platform, other, GetMaxJumps, null);
            }
        }
    }
    
    void OnDisable() {
        if (UIPlate) {
            UIPlate.gameObject.SwitchActive(false);
            UIPlate.Button.onClick.RemoveAllListeners();
        }
    }
}
