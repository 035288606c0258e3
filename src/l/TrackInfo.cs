namespace l
{
	/// <summary>
	/// The channel that the box records.
	/// </summary>
	public class TrackInfo
	{
		public TrackInfo(string reference)
		{
			Reference = reference;
		}

		public string Reference { get; private set; }
	}
}
