/*
 * Tests the game's rules in isolation: what each kind of bet pays for a chip, which fields win for
 * each number, the colours of the numbers, money grouping, and countdown texts.
 */
using System;
using System.Linq;
using Xunit;

public class RulesTests
{
    [Theory]
    [InlineData(17, 36)]
    [InlineData(37, 18)]
    [InlineData(93, 18)]
    [InlineData(94, 12)]
    [InlineData(106, 9)]
    [InlineData(128, 6)]
    [InlineData(139, 12)]
    [InlineData(141, 9)]
    [InlineData(144, 2)]
    [InlineData(148, 3)]
    [InlineData(153, 3)]
    public void EachKindOfBetPaysItsMultiplierOfTheChip(int field, int multiplier)
    {
        // For chip id 2, the win value is the multiplier times 50; for chip id 11, it is the
        // multiplier times 500000.
        Assert.Equal(multiplier, Bets.GetMultiplier(field, 2));
        Assert.Equal(multiplier * 50, Bets.GetWinValue(field, 2));
        Assert.Equal(multiplier * 500000, Bets.GetWinValue(field, 11));
    }

    [Fact]
    public void EveryFieldWinsExactlyForTheNumbersItCovers()
    {
        int[] reds = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
        for (int number = 0; number <= 36; number++)
        {
            // The numbers 1 to 36 lie in columns of three. For example, 17 gives row 1 and column
            // 5. For 0, C# remainder gives row -1, but the numbered block below is skipped for 0.
            int row = (number - 1) % 3, column = (number - 1) / 3;
            var expected = new System.Collections.Generic.List<int> { number };
            if (number > 0)
            {
                // Each column has two horizontal splits. For 17, these are offsets 11 (17 with 18)
                // and 10 (16 with 17).
                if (row < 2) expected.Add(Bets.ID_TWO_NUMBERS_HORIZONTAL_1_2 + column * 2 + row);
                if (row > 0) expected.Add(Bets.ID_TWO_NUMBERS_HORIZONTAL_1_2 + column * 2 + row - 1);
                if (column < 11) expected.Add(Bets.ID_TWO_NUMBERS_VERTICAL_1_4 + number - 1);
                // Vertical splits are indexed by their lower number, so 17 belongs to 17-20 and
                // 14-17; the edge columns have only one.
                if (column > 0) expected.Add(Bets.ID_TWO_NUMBERS_VERTICAL_1_4 + number - 4);
                expected.Add(Bets.ID_THREE_NUMBERS_1_2_3 + column);
                // Corners and six-number lines span neighbouring columns and rows, clamped at the
                // edges. For 17, c runs over 4 and 5 and r over 0 and 1, which gives four corners
                // and two lines.
                for (int c = Math.Max(0, column - 1); c <= Math.Min(10, column); c++)
                    for (int r = Math.Max(0, row - 1); r <= Math.Min(1, row); r++)
                        expected.Add(Bets.ID_FOUR_NUMBERS_1_2_4_5 + c * 2 + r);
                for (int c = Math.Max(0, column - 1); c <= Math.Min(10, column); c++)
                    expected.Add(Bets.ID_SIX_NUMBERS_1_2_3_4_5_6 + c);
                expected.Add(number <= 18 ? Bets.ID_DOWN_BET_1_TO_18 : Bets.ID_DOWN_BET_19_TO_36);
                expected.Add(number % 2 == 0 ? Bets.ID_DOWN_BET_EVEN : Bets.ID_DOWN_BET_ODD);
                expected.Add(reds.Contains(number) ? Bets.ID_DOWN_BET_RED : Bets.ID_DOWN_BET_BLACK);
                // (17 - 1) / 12 is 1, so 17 is in the second dozen; the column bet follows the
                // row.
                expected.Add(Bets.ID_UP_BET_1ST_12 + (number - 1) / 12);
                expected.Add(Bets.ID_RIGHT_BET_2_TO_1_BOTTOM + row);
            }
            // Zero, 1, 2 and 3 are also covered by the trios and the first four, each according to
            // its own numbers.
            if (number <= 2) expected.Add(Bets.ID_TRIO_0_1_2);
            if (number == 0 || number == 2 || number == 3) expected.Add(Bets.ID_TRIO_0_2_3);
            if (number <= 3) expected.Add(Bets.ID_FIRST_FOUR);
            // Assert.Equal compares sequences in order, which is why the expected fields are
            // sorted. The set must match exactly: no field may be missing or extra.
            var won = Enumerable.Range(0, Bets.TOTAL_POSITIONS).Where(field => Bets.IsSelectedFieldNumber(field, number));
            Assert.Equal(expected.OrderBy(f => f), won);
        }
    }

    [Fact]
    public void NumbersAreEighteenRedEighteenBlackAndGreenZero()
    {
        var colours = Enumerable.Range(0, 37).Select(Bets.GetNumberColor).ToArray();
        Assert.Equal(Bets.NumberColor.Green, colours[0]);
        Assert.Equal(18, colours.Count(c => c == Bets.NumberColor.Red));
        Assert.Equal(18, colours.Count(c => c == Bets.NumberColor.Black));
        Assert.Equal(Bets.NumberColor.Red, colours[32]);
        Assert.Equal(Bets.NumberColor.Black, colours[26]);
    }

    [Theory]
    [InlineData(0, false, "0")]
    [InlineData(999, false, "999")]
    [InlineData(1000, false, "1,000")]
    [InlineData(123456, false, "123,456")]
    [InlineData(-1234567, false, "-1,234,567")]
    [InlineData(-1234567, true, "-1,234,567 $")]
    public void MoneyIsGroupedByThousandsWithItsSign(int value, bool dollar, string text)
    {
        Assert.Equal(text, Format.GetFormattedMoney(value, dollar));
    }

    [Fact]
    public void CountdownsShowWhatIsLeftAndNothingOncePast()
    {
        // The half second of margin keeps 1:30 even if a little time passes before the call. A
        // time in the past shows 0:00.
        Assert.Equal("1:30", Format.GetFormattedTime(DateTime.Now.AddSeconds(90.5).Ticks));
        Assert.Equal("0:00", Format.GetFormattedTime(DateTime.Now.AddMinutes(-3).Ticks));
        long now = DateTime.Now.Ticks;
        // Passing now in explicitly keeps the result from depending on the clock. 3909 s is 1 h 5
        // min 9 s, shown as 1:05:09. Without hours, 309 s shows as 5:09.
        Assert.Equal("1:05:09", Format.GetFormattedTime(now + TimeSpan.FromSeconds(3909).Ticks, now));
        Assert.Equal("5:09", Format.GetFormattedTime(now + TimeSpan.FromSeconds(309).Ticks, now));
    }
}
