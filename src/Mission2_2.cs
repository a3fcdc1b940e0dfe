/*
 * Reacts to a few mission events: it hides the arrow once message 2 is done and shows messages
 * after waves 2 and 3.
 */
using UnityEngine;
using BE;
using BE_UI;

public class Mission2_2 : MissionEvents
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
        messageController = GameObject.Find("BE").GetComponent<MessageController>();
        TutorialAutoArrow_scr = GameObject.FindGameObjectWithTag("BattleUI").GetComponent<TutorialAutoArrow>();

    }

    public override void setEventDone(string Event)
    {
        // TextEventDone limits the arrow hide to the first Message2_complite.
        if (Event == "Message2_complite" && !TextEventDone)
        {
            TextEventDone = true;
            TutorialAutoArrow_scr.HideArrow();
        }
            
        Debug.Log("Event = " + Event);
        
        if (Event == "WaveEnd_2")
        {
            // After wave 2 the player gets 100 gold through ChangeDelta, before message 3 appears.
            SceneGame.Gold.ChangeDelta(100);
            messageController.ShowMessage(3);
        }

        if (Event == "WaveEnd_3")
        {
            messageController.ShowMessage(5);
        }
    }
}
