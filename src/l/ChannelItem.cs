namespace l
{
	/// <summary>
	/// One entry of the box's service lists: a bouquet, a marker or a channel.
	/// </summary>
	public class ChannelItem
	{
		public ChannelItem(string name, string reference)
		{
			Name = name;
			Reference = reference;
		}

		public string Name { get; set; }

		public string Reference { get; set; }
	}
}
