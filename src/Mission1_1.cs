/*
 * Drives a turret-building tutorial from named event strings passed to setEventDone and from the
 * scene's wave-start callback. WaitingFor holds the step expected next. A matching event ends the
 * current MessageController step and moves the arrow on. An event that arrives before its prompt
 * skips the messages ahead instead.
 */
using UnityEngine;
using BE;
using BE_UI;

public class Mission1_1 : MissionEvents
{
    private MessageController messageController;
    private bool GameStart;
    private bool TextEventDone;
    private bool TurrenEventAlreadyDone;
    private bool waveStarted;

    public void Awake()
    {
        MissionEvents.instance = this;
    }

    public override void Start()
    {
        messageController = GameObject.Find("BE").GetComponent<MessageController>();
        autoArrow = GameObject.FindGameObjectWithTag("BattleUI").GetComponent<TutorialAutoArrow>();
        // In mode 0 the in-game UI stays off until setEventDone sees a turret built.
        if (PlayerInfo.Instance.Mode == 0)
        {
            BESpawn.instance.uiInGame.SwitchActive(false);
        }
        SceneGame.instance.OnWaveStart += OnWaveStarted;
    }

    public override void setWaitEvent(string str)
    {
        // A wave that has already started will not report WaveStarted again, so this wait is ended
        // at once instead of stored.
        if (str == "WaveStarted" && waveStarted)
        {
            messageController.EndTuttorialEvent();
        }
        else
        {
            WaitingFor = str;
        }
    }

    public override void setEventDone(string Event)
    {
        Debug.Log("Event = " + Event + "; WaitingFor = " + WaitingFor);

        if(Event == "ShowMenu")
        {
            GameStart = true;
        }

        // A turret built after the menu first opened but before the tutorial asked for it skips
        // messages 3 and 4. TextEventDone limits this to once.
        if (Event == "TurretCreate" && WaitingFor != "TurretCreate" && GameStart && !TextEventDone)
        {
            messageController.SetEndByNumber(3);
            messageController.SetEndByNumber(4);
            TextEventDone = true;
            WaitingFor = string.Empty;
            BESpawn.instance.uiInGame.SwitchActive(true);
        }

        if (Event == "TurretCreate" && WaitingFor == "TurretCreate")
        {
            autoArrow.HideArrow();

            if (!TextEventDone)
            {
                TextEventDone = true;
                messageController.EndTuttorialEvent();

                WaitingFor = string.Empty;
                BESpawn.instance.uiInGame.SwitchActive(true);
            }
        }

        if (Event == "ShowMenu" && WaitingFor == "ShowMenu")
        {
            Debug.Log("ShowMenu");
            messageController.EndTuttorialEvent();

            GameObject target = UICirclePopup.GetButtonTurret(0);
            // If the turret button is missing, WaitingFor stays ShowMenu and the next menu opening
            // tries again.
            if (target != null)
            {
                autoArrow.ShowArrow(target.transform.position);
                setWaitEvent("TurretCreate");
            }
        }

        // Closing the menu without building rewinds to waiting for ShowMenu and shows message 3
        // again, unless a turret was already built.
        if(Event == "HideMenu" && WaitingFor == "TurretCreate")
        {
            autoArrow.HideArrow();

            Debug.Log("Turret No Create!");

            if (!TextEventDone)
            {
                setWaitEvent("ShowMenu");
                messageController.ShowMessage(3);
            }
        }

        // Checked on every event, so a wave that began while another step was pending still ends
        // the wait, once.
        if (WaitingFor == "WaveStarted" && waveStarted)
        {
            WaitingFor = string.Empty;
            messageController.EndTuttorialEvent();
        }

        //если волна закончилась
        if(Event == "WaveEnd_1")
        {
            messageController.ShowMessage(8);
        }
        if (Event == "WaveEnd_2")
        {
            messageController.ShowMessage(9);
        }
    }

    private void OnWaveStarted(int waveNumber)
    {
        // Set for every wave, but only wave 1 is pushed through setEventDone. Example: if wave 1
        // starts while WaitingFor is ShowMenu, a later setWaitEvent("WaveStarted") ends its step
        // immediately.
        waveStarted = true;
        if(waveNumber == 1)
        {
            setEventDone("WaveStarted");
        }
    }
}
