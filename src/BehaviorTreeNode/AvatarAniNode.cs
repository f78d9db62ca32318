/*
 * Plays an avatar animation state like its base node, with two extra behaviours keyed on the state
 * name. When Change01 starts and the role prefab exists, it looks up the avatar config under
 * "item:" plus the current item id. It then plays one random sound from that config and passes the
 * config's change effects to the role data. When Win completes, the node stops advancing and
 * reports Running until Reset.
 */
using UnityEngine;
using System;

namespace BehaviorTreeNode
{
    public class AvatarAniNode : PlayAnimationNode
    {
        RoleProxy roleProxy = null;
        /// <summary>
        /// Set once Win finishes. While true, Tick skips the base node, so the tree stays on this
        /// node until Reset clears the flag.
        /// </summary>
        protected bool stayThisNode = false;

        public AvatarAniNode(Animator aAnimator, string aStateName, int aLoopCount = 1) :
            base(aAnimator, aStateName, aLoopCount)
        { 
        }

        public override void OnPlayFromStart()
        {
            if (stateName == AnimStateName.Change01.ToString())
            {
                roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
                if (roleProxy.GetData.isPrefabExist)
                {
                    string key = "item:" +
                        roleProxy.GetData.CurItemId;

                    if (string.IsNullOrEmpty(key) == false
                        && GameConstDataMgr.avatarConfig.ContainsKey(key))
                    {
                        AvatarConfig config = GameConstDataMgr.avatarConfig[key];

                        if (config.soundList != null && config.soundList.Count > 0)
                        {
                            // Integer Random.Range excludes its upper bound, so with 3 sounds the
                            // index is 0, 1 or 2.
                            int index = UnityEngine.Random.Range(0, config.soundList.Count);
                            MonoSingleton<SoundManager>.Instance.PlayRoleSound(config.soundList[index], false);
                        }

                        if (config.avatarChangeFxes != null)
                        {
                            roleProxy.GetData.PlayChangeAvatarFx(config.avatarChangeFxes);
                        }
                    }

                }
            }
        }

        public override void Reset()
        {
            base.Reset();
            stayThisNode = false;
        }

        public override BTState Tick(object obj = null)
        {
            if (stayThisNode)
            {
                return BTState.Running;
            }

            BTState result = base.Tick(obj);

            // The base returns Success only after its last loop, and by then it has already reset
            // itself.
            if (stateName.Equals(AnimStateName.Win.ToString())
                 && result == BTState.Success)
            {
                stayThisNode = true;
                return BTState.Running;
            }

            return result;
        }
    }
}
