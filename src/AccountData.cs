//账号数据

public class AccountData
{
    public int code;
    public int userId;
    public string authorCode;
    /// <summary>
    /// IsBindMobile does not read this flag; it decides binding from bindMobileNumber alone.
    /// </summary>
    public bool bindMobile; //手机绑定（0为未绑定，1为已绑定）
    private string userName;
    public string phonenumber;
    public string bindMobileNumber; //绑定手机号
    public string country;          //国家
    public string province;         //省份
    public string city;             //市
    public string organization;     //电信或联通
    public string ip;               //ip
    public string loginType;        //渠道Id

    public string UserName
    {
        get
        {
            // Each read returns the stored name passed through GameUtility.FilterChar, while the
            // setter stores the raw value unchanged.
            return GameUtility.FilterChar(userName);
        }
        set
        {
            userName = value;
        }
    }

    public bool IsBindMobile
    {
        get
        {
            // Counts as bound unless the number is null, empty or the literal "None"; for example,
            // "None" gives false and "138..." gives true.
            if (!string.IsNullOrEmpty(bindMobileNumber) && !bindMobileNumber.Equals("None"))
                return true;
            else
                return false;
        }
    }

    public SurveyInfoData surveyData = new SurveyInfoData();

}
