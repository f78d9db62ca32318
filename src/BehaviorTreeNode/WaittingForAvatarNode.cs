/*
 * Wait condition that passes once the role data reports the avatar's animation as idle. The
 * RoleProxy is fetched on the first check and reused after that. Reset is overridden with an empty
 * body.
 */
using UnityEngine;

namespace BehaviorTreeNode
{
    public class WaittingForAvatarNode :WaittingNode
    {
        private RoleProxy roleProxy = null;

        public override void Reset()
        {
        }

        public override bool WaittingCheck()
        {
            if (roleProxy == null)
            {
                roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
            }

            if (roleProxy != null)
            {
                if(roleProxy.GetData.AnimationIsIdle())
                {
                    return true;
                } 
            }

            return false;
        }

    }

}
