namespace BE
{
	/// <summary>
	/// tap: closes on the player's tap; waitEvent: closes only when the mission ends it;
	/// onDemand: left out of the chain, shown only by MessageController.ShowMessage.
	/// </summary>
	public enum BriefingTypeEnum
	{
		tap,
		waitEvent,
		onDemand
	}
}
