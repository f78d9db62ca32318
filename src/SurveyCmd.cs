/*
 * Marks the survey request as awaiting a reply. It enters the pending list until
 * native_survey_success, native_survey_failed or the timeout clears it.
 */
using LitJson;

public class SurveyCmd : SDKCallBase
{
    public SurveyCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher) : base(data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn
    {
        get
        {
            return true;
        }
    }

    public override string failCmd
    {
        get
        {
            return "native_survey_failed";
        }
    }

    public override string successCmd
    {
        get
        {
            return "native_survey_success";
        }
    }

}
