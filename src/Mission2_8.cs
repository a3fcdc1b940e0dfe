/*
 * Shows message 6 when wave 2 ends and message 7 when wave 5 starts, reacting only to those two
 * event strings.
 */
using UnityEngine;
using BE;
using BE_UI;

public class Mission2_8 : MissionEvents
{
    private MessageController messageController;
    private TutorialAutoArrow TutorialAutoArrow_scr;
    private bool GameStart;
    private bool TextEventDone;

    public void Awake()
    {
        MissionEvents.instance = this;
    }

    public override void Start()
    {
        messageController = GameObject.Find("BE").GetComponent<MessageController>();
        TutorialAutoArrow_scr = GameObject.FindGameObjectWithTag("BattleUI").GetComponent<TutorialAutoArrow>();

    }

    public override void setEventDone(string Event)
    {
        if (Event == "WaveEnd_2")
        {
            messageController.ShowMessage(6);
        }

        // The two checks are independent. Neither has a once-only guard, so a repeated event
        // repeats its message.
        if (Event == "WaveStart_5")
        {
            messageController.ShowMessage(7);
        }
    }
}
