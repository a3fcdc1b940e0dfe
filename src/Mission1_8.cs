/*
 * Runs a dam tutorial in three steps: open the menu, drag on the dam button, then build the dam.
 * Each matched step ends the current MessageController step and retargets the arrow. A build that
 * finishes outside that sequence skips messages 3 to 5 instead. It registers
 * MissionEvents.instance in Start, not Awake.
 */
using UnityEngine;
using BE;
using BE_UI;

public class Mission1_8 : MissionEvents
{
    private MessageController messageController;
    private bool TextEventDone;
    private bool GameStart;

    public override void Start()
    {
        MissionEvents.instance = this;

        messageController = GameObject.Find("BE").GetComponent<MessageController>();
        autoArrow = GameObject.FindGameObjectWithTag("BattleUI").GetComponent<TutorialAutoArrow>();

    }

    public override void setEventDone(string Event)
    {
        Debug.Log("Event = " + Event + "; WaitingFor = " + WaitingFor);
        
        if (Event == "ShowMenu")
        {
            GameStart = true;
        }

        // Reopening the menu while the drag is awaited only retargets the drag button. The step is
        // not ended again.
        if (Event == "ShowMenu" && WaitingFor == "OnEndDrag")
        {
            TargetGO = UICirclePopup.GetButton(UICirclePopup.ButtonType.damDrag);
            StartCoroutine(WaitAndShow(0.1f));
            
        }

        if (Event == "ShowMenu" && WaitingFor == "ShowMenu")
        {
            Debug.Log("ShowMenu");
            messageController.EndTuttorialEvent();
            TargetGO = UICirclePopup.GetButton(UICirclePopup.ButtonType.damDrag);
            StartCoroutine(WaitAndShow(0.1f));
            setWaitEvent("OnEndDrag");

        }
        

        // Both FinishBuilding branches test WaitingFor against DumbCreate, so only one of them
        // acts. This one skips messages 3, 4 and 5 when the build was not prompted.
        if (Event == "FinishBuilding" && WaitingFor != "DumbCreate" && GameStart)
        {
            messageController.SetEndByNumber(3);
            messageController.SetEndByNumber(4);
            messageController.SetEndByNumber(5);
            autoArrow.HideArrow();
            setWaitEvent(string.Empty);
            

        }

        if (Event == "FinishBuilding" && WaitingFor == "DumbCreate" && GameStart && !TextEventDone)
        {
            TextEventDone = true;

            messageController.EndTuttorialEvent();
            setWaitEvent(string.Empty);
            
        }

        // Closing the menu always hides the arrow but leaves WaitingFor unchanged.
        if (Event == "HideMenu")
        {
            autoArrow.HideArrow();

            Debug.Log("HideMenu");
        }


        if (Event == "OnEndDrag" && WaitingFor == "OnEndDrag")
        {
            autoArrow.HideArrow();

            Debug.Log("OnEndDrag!");
            messageController.EndTuttorialEvent();
            TargetGO = UICirclePopup.GetButton(UICirclePopup.ButtonType.damBuild);
            StartCoroutine(WaitAndShow(0.1f));
            setWaitEvent("DumbCreate");
        }
    }
}
