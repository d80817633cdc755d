using System.Text.Json.Serialization;
using UtilsTorrizo;
using UtilsTorrizo.Serialization;

namespace velleza
	{
	/// <summary>
	/// Holds one data row by address, title and group; all three start as
	/// ConstantsTorrizo.Symb.BOSH.
	/// </summary>
	[OptInSerialize]
	public class LabelRowData
		{
		public LabelRowData()
			{
			Id = ConstantsTorrizo.Symb.BOSH;
			Title = ConstantsTorrizo.Symb.BOSH;
			Group = ConstantsTorrizo.Symb.BOSH;
			}

		[JsonPropertyName("address")]
		public string Id { get; set; }

		[JsonPropertyName("title")]
		public string Title { get; set; }

		[JsonPropertyName("group")]
		public string Group { get; set; }

		/// <summary>
		/// Strings are immutable, so copying the three references is enough for an independent
		/// copy.
		/// </summary>
		public LabelRowData ShallowCopy()
			{
			return new LabelRowData() { Id = this.Id, Title = this.Title, Group = this.Group };
			}
		}
	}
