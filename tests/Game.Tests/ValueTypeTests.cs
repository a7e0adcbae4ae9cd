using Xunit;

// The scrambled value types: the run compares two wrappers (jumpCount == jumpCountMax), counts
// with ++/--, flips flags with Set, and the saved totals go through Slong.
public class ValueTypeTests
{
	[Fact]
	public void TwoWrappersHoldingTheSameValueAreEqual()
	{
		Xint jumpCount = new Xint(2);
		Xint jumpCountMax = new Xint(2);
		Assert.True(jumpCount == jumpCountMax);
		Assert.True(jumpCount.Equals(jumpCountMax));
		Assert.False(jumpCount != jumpCountMax);
		Assert.False(jumpCount == new Xint(3));

		Assert.True(new Xfloat(1.5f) == new Xfloat(1.5f));
		Assert.False(new Xfloat(1.5f) == new Xfloat(2.5f));

		Assert.True(new Xbool2(true) == new Xbool2(true));
		Assert.False(new Xbool2(true) == new Xbool2(false));
	}

	[Fact]
	public void CountingAndSetChangeTheValue()
	{
		Xint count = 5;
		count++;
		Assert.Equal(6, (int)count);
		count--;
		count--;
		Assert.Equal(4, (int)count);

		// Set changes the instance itself, so every holder of it sees the new value.
		Xbool2 isJump = new Xbool2(false);
		Xbool2 sameFlag = isJump;
		isJump.Set(true);
		Assert.True((bool)sameFlag);
		Assert.False(!isJump);
	}

	[Fact]
	public void SlongRoundTripsANegativeValue()
	{
		Slong score = -1500L;
		Assert.Equal(-1500L, (long)score);
		Assert.Equal("-1500", score.ToString());
	}
}
