/*
 * Ends the ability tutorial step once the player uses an ability, whether that happens before or
 * after the prompt asks for it.
 */
using System.Collections;
using BE;
using UnityEngine;


public class Mission1_2 : MissionEvents
{
    private MessageController messageController;
    private bool TextEventDone;

    public void Awake()
    {
        MissionEvents.instance = this;
    }

    public override void Start()
    {
        messageController = GameObject.Find("BE").GetComponent<MessageController>();
        autoArrow = GameObject.FindGameObjectWithTag("BattleUI").GetComponent<TutorialAutoArrow>();

    }

    public override void setWaitEvent(string str)
    {
        // If the ability was already used, this wait could never be met, so the step ends after a
        // short real-time delay instead.
        if (str == "UseAbility" && TextEventDone)
        {
            StartCoroutine(Delay());
        }
        else
        {
            WaitingFor = str;
        }
    }

    public override void setEventDone(string Event)
    {
        Debug.Log("Event = " + Event + "; WaitingFor = " + WaitingFor);

        if (Event == "UseAbility")
        {
            if (WaitingFor == "UseAbility" && !TextEventDone)
            {
                autoArrow.HideArrow();
                
                messageController.EndTuttorialEvent();
            }

            // Set on every UseAbility, even outside a wait, so a later setWaitEvent takes the
            // delayed path.
            TextEventDone = true;
        }
    }

    IEnumerator Delay()
    {
        yield return new WaitForSecondsRealtime(0.2f);

        autoArrow.HideArrow();

        messageController.EndTuttorialEvent();
    }
}
