/*
 * Shows message 3 when the WaveStart_3 event arrives. Awake registers the component as
 * MissionEvents.instance.
 */
using UnityEngine;
using BE;
using BE_UI;

public class Mission2_6 : MissionEvents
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
        // Matches the exact event string, so this runs on every WaveStart_3 delivered, with no
        // once-only guard.
        if (Event == "WaveStart_3")
        {
            messageController.ShowMessage(3);
        }
    }
}
