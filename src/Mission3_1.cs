/*
 * Logs every event it receives and shows message 5 when wave 2 ends.
 */
using UnityEngine;
using BE;
using BE_UI;

public class Mission3_1 : MissionEvents
{
    private MessageController messageController;
    private TutorialAutoArrow TutorialAutoArrow_scr;
    private bool GameStart;
    private bool TextEventDone;
    private bool TurrenEventAlreadyDone;

    public void Awake()
    {
        MissionEvents.instance = this;
    }

    public override void Start()
    {
        // Looks up the message controller on the object named BE, so Start must run before the
        // first event.
        messageController = GameObject.Find("BE").GetComponent<MessageController>();
        TutorialAutoArrow_scr = GameObject.FindGameObjectWithTag("BattleUI").GetComponent<TutorialAutoArrow>();

    }

    public override void setEventDone(string Event)
    {
        Debug.Log("Event = " + Event);

        // No flag guards this, so each WaveEnd_2 delivery calls ShowMessage(5) again.
        if (Event == "WaveEnd_2")
        {
            messageController.ShowMessage(5);
        }
    }
}
