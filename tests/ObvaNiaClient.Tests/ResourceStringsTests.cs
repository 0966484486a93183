using Xunit;

public class ResourceStringsTests
{
	[Fact]
	public void WithoutTheStringTableEachKeyReadsAsItsDigits()
	{
		Assert.Equal("23521701", ResourceStrings.GetString(23521701));
		Assert.Equal("7", ResourceStrings.GetString(7));
	}
}
