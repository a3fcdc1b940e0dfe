/*
 * Ends or skips the turret-building tutorial step, depending on whether the turret is built after
 * the prompt or before it.
 */
using UnityEngine;
using BE;
using BE_UI;

public class Mission1_5 : MissionEvents
{
    private MessageController messageController;
    private bool TextEventDone;
    private bool GameStart;

    public void Awake()
    {
        MissionEvents.instance = this;
    }

    public override void Start()
    {
        messageController = GameObject.Find("BE").GetComponent<MessageController>();
        autoArrow = GameObject.FindGameObjectWithTag("BattleUI").GetComponent<TutorialAutoArrow>();

    }

    public override void setEventDone(string Event)
    {
        Debug.Log("Event = " + Event);
        Debug.Log("WaitingFor = " + WaitingFor);

        if (Event == "ShowMenu")
        {
            GameStart = true;
        }

        // A turret built early, after the menu first opened, skips message 2. TextEventDone makes
        // sure only one of the two turret branches ever acts.
        if (Event == "TurretCreate" && WaitingFor != "TurretCreate" && GameStart && !TextEventDone)
        {
            TextEventDone = true;
            messageController.SetEndByNumber(2);
        }

        // A turret built as prompted ends the current step.
        if (Event == "TurretCreate" && WaitingFor == "TurretCreate" && !TextEventDone)
        {
            TextEventDone = true;

            messageController.EndTuttorialEvent();
        }
    }
}
