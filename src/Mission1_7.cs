/*
 * Steps a platform-building tutorial through opening the menu, pressing the platform button and
 * finishing the build, driven by event strings in setEventDone. Each matched step hides the arrow,
 * may end the current MessageController step, and hands the next expected event to setWaitEvent.
 */
using UnityEngine;
using BE;
using BE_UI;

public class Mission1_7 : MissionEvents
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

        if (Event == "ShowMenu" && WaitingFor == "ShowMenu")
        {
            autoArrow.HideArrow();

            // The arrow target is set first, then WaitAndShow is started with a 0.1 second delay.
            TargetGO = UICirclePopup.GetButton(UICirclePopup.ButtonType.platformBuild);
            StartCoroutine(WaitAndShow(0.1f));

            setWaitEvent("BuildPlatform");
            
        }

        // Pressing the platform button skips message 3, whatever the tutorial is waiting for.
        if(Event == "BuildPlatformOnMouseUp")
        {
            Debug.Log("Skip 3");
            messageController.SetEndByNumber(3);
        }

        if (Event == "BuildPlatformOnMouseUp" && WaitingFor == "BuildPlatformOnMouseUp")
        {
            autoArrow.HideArrow();

            messageController.EndTuttorialEvent();
            setWaitEvent("ShowMenu");
        }

        // This runs before the BuildPlatform check below, so a prompted build both skips messages
        // 3 and 4 and ends the step once.
        if (Event == "FinishBuilding" && GameStart)
        {
            Debug.Log("Skip 3.4");
            messageController.SetEndByNumber(3);
            messageController.SetEndByNumber(4);
            autoArrow.HideArrow();
        }

        // Closing the menu mid-step rewinds to ShowMenu, so the next opening repeats the
        // platform-button step.
        if (Event == "HideMenu" && WaitingFor == "BuildPlatform")
        {
            autoArrow.HideArrow();

            Debug.Log("HideMenu");
            setWaitEvent("ShowMenu");
        }

        if (Event == "FinishBuilding" && WaitingFor == "BuildPlatform")
        {
            autoArrow.HideArrow();

            if (!TextEventDone)
            {
                TextEventDone = true;
                messageController.EndTuttorialEvent();
            }
            
        }
    }
}
