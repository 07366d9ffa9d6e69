// Stand-in for Google2u's row interface (Google2u.IGoogle2uRow) that the generated row classes implement.
namespace Google2u
{
	public interface IGoogle2uRow
	{
		int Length { get; }
		string this[int i] { get; }
		string GetStringDataByIndex(int index);
		string GetStringData(string colID);
	}
}
