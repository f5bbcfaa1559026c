using Utils;

public class RateMeButton : Utils.Button
{
    [UnityEngine.SerializeField]
    private RateMe rateMe;

    /// <summary>
    /// Calls a function on the RateMe class without changing the stars
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();

        rateMe.GoToStore();
    }
}
