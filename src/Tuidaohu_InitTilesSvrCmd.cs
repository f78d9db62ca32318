/*
 * Adjusts the dealt-tile data for this variant and queues the wall-dealing animation. SetData
 * replaces each -1 tile with 2 and flags the deal as hidden when every tile was -1. PlayFaPai
 * sends a BI report when the local seat's play_game_count is 0, then queues FaPaiWall.
 */
using System.Runtime.Versioning;
using pb;

public class Tuidaohu_InitTilesSvrCmd : init_tilesSvrCmd
{
    protected override void SetData()
	{
		base.SetData();
	    if (m_faPaiData != null && m_faPaiData.mjData != null)
	    {
	        int custTileCount = 0;//客服看的牌数量
	        for (int i = 0; i < m_faPaiData.mjData.Count; i++)
	        {
	            if (m_faPaiData.mjData[i] == -1)
	            {
	                custTileCount++;
	                m_faPaiData.mjData[i] = 2;
	            }
	        }

	        // An empty mjData list also counts as all hidden, since 0 equals 0.
	        if (custTileCount == m_faPaiData.mjData.Count)
	        {
	            m_faPaiData.hide = true;
	        }
	    }
	}

	protected override void PlayFaPai()
	{
	    if (m_faPaiData != null)
        {
            // 第一局发牌播放前的埋点
            if (mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(19993.ToString());
            }

            AddTransNotify("FaPaiWall", m_faPaiData);
	    } 
	}

}
