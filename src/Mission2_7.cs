/*
 * Ends the current tutorial step the first time overdrive is activated.
 */
using UnityEngine;
using BE;
using BE_UI;

public class Mission2_7 : MissionEvents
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
        // TextEventDone limits this to the first OverDriveActivated event. Later activations are
        // ignored, so this class calls EndTuttorialEvent at most once.
        if (Event == "OverDriveActivated" && !TextEventDone)
        {
            TextEventDone = true;
            messageController.EndTuttorialEvent();
        }
    }
}
