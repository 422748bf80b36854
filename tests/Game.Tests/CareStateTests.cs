/*
 * Each test builds one care state directly, sets its maximum through mMax or InitMaxValue, then
 * assigns raw values and checks the stage number or name returned. No state is shared between
 * tests, and the values sit on either side of stage boundaries.
 */
using Xunit;

// The pet's care values: the stages the screens and the AI compare (stage <= 1 is a need), the clamp of care.
public class CareStateTests
{
    [Fact]
    public void EatStagesChangeAtTenAndEightyPercent()
    {
        EatState eat = new EatState();
        eat.mMax = 100;

        // With mMax 100 the percentages are the values themselves, so 9/10 and 79/80 straddle the
        // two boundaries.
        eat.mValue = 9;
        Assert.Equal((int)PetHungerState.Bad, eat.GetStage());
        eat.mValue = 10;
        Assert.Equal((int)PetHungerState.NotWell, eat.GetStage());
        eat.mValue = 79;
        Assert.Equal((int)PetHungerState.Good, eat.GetStage());
        eat.mValue = 80;
        Assert.Equal((int)PetHungerState.Full, eat.GetStage());
        Assert.Equal("full", eat.GetStageName());
    }

    [Fact]
    public void HealthHasThreeStages()
    {
        HealthState health = new HealthState();
        health.InitMaxValue(30);

        // The maximum comes from InitMaxValue(30); 29 and 31 land on either side of the
        // Unhealthy/OK boundary.
        health.mValue = 29;
        Assert.Equal((int)PetHealthState.Unhealthy, health.GetStage());
        Assert.Equal("notwell", health.GetStageName());
        health.mValue = 31;
        Assert.Equal((int)PetHealthState.OK, health.GetStage());
        health.mValue = 100;
        Assert.Equal((int)PetHealthState.Healthy, health.GetStage());
    }

    [Fact]
    public void MoodStageNamesAreTheSpriteNames()
    {
        EmotionState mood = new EmotionState();
        mood.InitMaxValue(1);

        // The names checked here are the strings that GetStageName returns.
        mood.mValue = 180;
        Assert.Equal("happy", mood.GetStageName());
        mood.mValue = 0;
        Assert.Equal("dispirited", mood.GetStageName());
    }

    [Fact]
    public void AffectionHasABandForEachFifthOfTheMaximum()
    {
        AffectionState affection = new AffectionState();
        affection.mMax = 100;

        // With mMax 100, the values 39, 50, 70 and 90 each fall in a different fifth of the
        // maximum.
        affection.mValue = 39;
        Assert.Equal((int)AffectionLevel.Love, affection.GetStage());
        affection.mValue = 50;
        Assert.Equal((int)AffectionLevel.Dear, affection.GetStage());
        affection.mValue = 70;
        Assert.Equal((int)AffectionLevel.ChiefInWife, affection.GetStage());
        affection.mValue = 90;
        Assert.Equal((int)AffectionLevel.Marry, affection.GetStage());
    }

    [Fact]
    public void NoMaximumOrNegativeValueIsInvalid()
    {
        CleanState clean = new CleanState();
        clean.mMax = 0;
        Assert.True(clean.CheckInValid());
        Assert.Equal((int)PetCleanState.Invalid, clean.GetStage());
        Assert.Equal(string.Empty, clean.GetStageName());

        // A valid maximum does not make a negative value valid.
        clean.mMax = 200;
        clean.mValue = -1;
        Assert.Equal((int)PetCleanState.Invalid, clean.GetStage());
    }

    [Fact]
    public void CareStaysWithinZeroAndTheMaximum()
    {
        DrinkState drink = new DrinkState();
        drink.InitMaxValue(16);

        // 140 + 30 = 170 is clamped to 150, so after InitMaxValue(16) the ceiling is 150; 150 −
        // 500 is clamped to 0.
        drink.mValue = 140;
        drink.AddValue(30);
        Assert.Equal(150, drink.mValue);
        drink.AddValue(-500);
        Assert.Equal(0, drink.mValue);
    }
}
