/*
 * Shows message 4 when wave 2 ends and ignores every other event. Start only looks up the message
 * controller and the arrow.
 */
using UnityEngine;
using BE;
using BE_UI;

public class Mission2_5 : MissionEvents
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
        // Triggered by the WaveEnd_2 string. There is no wait state, so it fires each time that
        // event arrives.
        if (Event == "WaveEnd_2")
        {
            messageController.ShowMessage(4);
        }
    }
}
