/*
 * Chooses one child by weight, then keeps ticking that child until Reset. weightArea holds
 * cumulative bounds, and a random draw is mapped to the bound interval that contains it. The
 * chosen child and its weight are swapped to the end of their lists. Every draw after the first
 * leaves out that last slot, so the same child is never picked twice in a row. The children and
 * weight lists must stay in the same order and have the same count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorTreeNode
{
    public class RandomChooseNode : ChooseNode
    {
        protected bool hasSelected = false;
        protected bool firstRandom = true;
        /// <summary>
        /// Swapped in place by ChangeNodeAndWeight, so the list passed to the constructor is
        /// reordered as well.
        /// </summary>
        protected List<int> weight;
        protected int weightSum = 0;
        /// <summary>
        /// Weights [2,3,5] give [0,2,5,10]; a draw of 4 falls in [2,5), so GetAreaIndex returns 1.
        /// </summary>
        private List<int> weightArea = new List<int>();

        public RandomChooseNode(List<int> aWeight)
        {
            weight = aWeight; 

            for (int i = 0; i < weight.Count; i++)
            {
                weightSum += weight[i];
            }
            UpdateWeightArea();
        }

        private void ChangeNodeAndWeight(int index)
        {
            BTNode temp = children[index];
            children[index] = children[children.Count - 1];
            children[children.Count - 1] = temp;

            int tempWeight = weight[index];
            weight[index] = weight[weight.Count - 1];
            weight[weight.Count - 1] = tempWeight;

            UpdateWeightArea();
        }

        private void UpdateWeightArea()
        {
            weightArea.Clear();
            weightArea.Add(0);
            int last = 0;
            for (int i = 0; i < weight.Count; i++)
            {
                int cur = weight[i] + last;
                weightArea.Add(cur);
                last = cur;
            }
        }

        private int GetAreaIndex(int num)
        {
            for (int i = 0; i < weightArea.Count - 1; i++)
            { 
                if (num >= weightArea[i] && num < weightArea[i + 1])
                {
                    return i;
                }
            }

            // Reached when the draw lies outside every interval, for example when all weights are
            // 0. Child 0 is then used.
            Debug.LogError(num + "not find suit area");
            return 0;
        }

        protected override int SelectorRule(object obj)
        {
            // With one child or no weights there is no draw and no swap, so index 0 is returned.
            if (children.Count == 1 || weight.Count == 0)
            {
                return 0;
            }

            int ran;
            if (firstRandom)
            {
                firstRandom = false;
                ran = UnityEngine.Random.Range(0, weightSum);
            }
            else
            {
                // Continuing the [2,3,5] example: picking index 1 leaves weights [2,5,3], so this
                // range is [0,7) and covers only the first two slots.
                ran = UnityEngine.Random.Range(0, weightSum - weight[weight.Count - 1]);
            }

            int areaIndex = GetAreaIndex(ran);
            ChangeNodeAndWeight(areaIndex);

            // The picked child was just swapped into the last position.
            return children.Count - 1;
        }

        public override void Reset()
        {
            base.Reset();
            hasSelected = false;
        }

        public override BTState Tick(object obj = null)
        {
            if (!hasSelected)
            {
                hasSelected = true;
                // Selection happens only once per run. ChooseNode's switching logic is bypassed,
                // and later Ticks only continue the chosen child until Reset clears hasSelected.
                activeChild = SelectorRule(obj);
                return children[activeChild].Tick();
            }

            return children[activeChild].Tick();
        }
    }
}
