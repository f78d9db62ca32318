/// <summary>
/// Holds a common channel config and a list of child channel configs, and picks one by client id,
/// comparing the int's decimal text with each item's string id.
/// </summary>
public class CDNChannelConfig{
	public CDNChannelConfigItem CommonChannelConfig;
	public System.Collections.Generic.List<CDNChannelConfigItem> childChannelConfigs;

	/// <summary>
	/// Returns the first child whose IntClientId matches; otherwise it returns CommonChannelConfig
	/// without checking that config's id, and that value may itself be null.
	/// </summary>
	public CDNChannelConfigItem FindChannelByFatherChannelName(int IntClientId)
	{
		CDNChannelConfigItem ConfigItem = null;
		bool isFound = false;
		if(childChannelConfigs != null && childChannelConfigs.Count > 0)
		{
			for (int i = 0; i < childChannelConfigs.Count; i++)
			{
				if(IntClientId.ToString().Equals(childChannelConfigs[i].IntClientId))
				{
					ConfigItem = childChannelConfigs[i];
					isFound = true;
					break;
				}
			}	
		}
		if(!isFound)
		{
			ConfigItem = CommonChannelConfig;
		}
		return ConfigItem;
	}

	/// <summary>
	/// Unlike the method above, this returns the common config only when its own id matches; with
	/// no match the out value is null and the result is false.
	/// </summary>
	public bool FindChannel(int IntClientId, out CDNChannelConfigItem reusltItem)
	{
		if(childChannelConfigs != null)
		{
			for (int i = 0; i < childChannelConfigs.Count; i++)
			{
				if (IntClientId.ToString().Equals(childChannelConfigs[i].IntClientId))
				{
					reusltItem = childChannelConfigs[i];
					return true;
				}
			}
		}

		if(CommonChannelConfig != null && IntClientId.ToString().Equals(CommonChannelConfig.IntClientId))
		{
			reusltItem = CommonChannelConfig;
			return true;
		}

		reusltItem = null;
		return false;
	}
}
