/// <summary>
/// Button, Story and NEWERMSG take values 0 to 2 in declared order.
/// </summary>
public enum GuideStepType
{
    Button,
    Story,
    NEWERMSG,
}
