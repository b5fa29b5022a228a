/*
 * A skill where the player picks a chain of eight edge-connected pieces, which are then frozen and
 * removed together. After the parameterless usingGameProps arms targeting and resets the
 * selection, each tap goes through the cell overload to doPowerRandom, which grows, shrinks or
 * restarts the chain. waiteTodel and linkFish are parallel lists, with one entry per selected cell
 * at the same index, and each LinkNode records which selected neighbours its cell touches. Once
 * the chain reaches eight cells the pieces are destroyed, and the caller spends one magical charge
 * and one unit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 大鱼
/// </summary>
public class BigFish : props
{
    /// <summary>
    /// Selected cells in tap order; index i matches linkFish[i].
    /// </summary>
    public List<int[]> waiteTodel;
    /// <summary>
    /// 先设置连接的鱼，存储拔起鱼和其他鱼的关系。
    /// </summary>
    public class LinkNode
    {
        /// <summary>
        /// 当前拔剑的鱼
        /// </summary>
        public int[] pos;
        /// <summary>
        /// 连接的鱼
        /// </summary>
        public List<int[]> link;
        public LinkNode()
        {
            pos = new int[2];
            link = new List<int[]>();
        }
    }
    //连通信息
    public List<LinkNode> linkFish;
    void Start()
    {
        ladderPrice = new int[,]{{2,20},{5,40},{10,80}};
        instructions = "每次施放技能会消耗一个[55dd33]魔剂[-]。";
    }

    public override bool usingGameProps()
    {
        if(CanUse())
        {
            pm.startUseProp = true;
            // Fresh lists are made each time the skill is armed, so a chain never carries over
            // from an earlier use.
            waiteTodel = new List<int[]>();
            linkFish = new List<LinkNode>();
            return true;
        }
        return false;
    }
    public override void Tips()
    {
        pm.tips = true;
        ContainerWidgets.Instance.ShowHelper(SkillType.FrostArrow);
    }
    public override bool usingGameProps(int[] arrayRef)
    {
        if (arrayRef[0] >= 0 && arrayRef[0] < gm.boardWidth &&
            arrayRef[1] >= 0 && arrayRef[1] < gm.boardHeight &&
            gm.board[arrayRef[0], arrayRef[1]].isFilled && !gm.board[arrayRef[0], arrayRef[1]].isFalling &&
            !(gm.board[arrayRef[0], arrayRef[1]].piece.pd is TreasurePiece) &&
            gm.board[arrayRef[0], arrayRef[1]].panel.pnd.isSwitchable(gm.board[arrayRef[0], arrayRef[1]].panel))
        {

            // Counters are spent only when doPowerRandom reports the chain complete; every other
            // valid tap just edits the selection.
            if (doPowerRandom(arrayRef))
            {
                pm.magical--;
                ContainerWidgets.Instance.HideHelper();
                num--;
                pm.startUseProp = immediately = false;
                NumChange();
            }
            return true;
        }
        return true;
    }
    /// <summary>
    /// 判断是否在一个连线上
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public bool doPowerRandom(int[] pos)
    {
        float delay = 0.1f;
        int value = 50;
        LinkNode node = new LinkNode();
        if (gm.board[pos[0], pos[1]].piece.pd is TreasurePiece)
        {
            return false;
        }
        // deselected marks a tap on an already chosen cell; handled marks any tap merged into the
        // chain, either as a removal or as a new neighbour.
        bool deselected = false;
        bool handled = false;
        if (pos[0] >= 0 && pos[0] < gm.boardWidth &&
            pos[1] >= 0 && pos[1] < gm.boardHeight
            && gm.board[pos[0], pos[1]].isFilled && !gm.board[pos[0], pos[1]].isFalling)
        {
            //第一次选择
            if (waiteTodel.Count < 1)
            {
                // The first tap starts the chain with no links and only shows the crosshair.
                LinkNode nd = new LinkNode();
                nd.pos = pos;
                linkFish.Add(nd);
                waiteTodel.Add(pos);
                Auxfun.gm.CreatEffectCrosshair(Auxfun.gm.board[pos[0], pos[1]].piece);
                return false;
            }
            else//不是第一次
            {
                for (int i = 0; i < waiteTodel.Count; i++)
                {
                    if (pos[0] == waiteTodel[i][0] && pos[1] == waiteTodel[i][1])
                    {
                        // The cell stays selected if some selected cell's only link is this one,
                        // since removing it would leave that cell unlinked.
                        foreach (LinkNode ln in linkFish)
                        {
                            if (ln.link.Count == 1 && ln.link[0][0] == pos[0] && ln.link[0][1] == pos[1])
                            {
                                return false;
                            }
                        }
                        if (Auxfun.gm.board[pos[0], pos[1]].piece.effect != null)
                        {
                            Destroy(Auxfun.gm.board[pos[0], pos[1]].piece.effect);
                        }
                        deselected = true;
                        handled = true;
                        // Both lists drop index i together so the parallel indexing holds.
                        waiteTodel.RemoveAt(i);
                        linkFish.RemoveAt(i);

                        //删除连接信息
                        for (int j = 0; j < linkFish.Count; j++)
                        {
                            for (int k = 0; k < linkFish[j].link.Count; k++)
                            {
                                if (linkFish[j].link[k][0] == pos[0] && linkFish[j].link[k][1] == pos[1])
                                {
                                    linkFish[j].link.RemoveAt(k);
                                }
                            }
                        }
                        break;
                    }
                }

                if (!deselected)
                {
                    for (int i = 0; i < waiteTodel.Count; i++)
                    {
                        // A new cell joins if it shares an edge with any selected cell; diagonal
                        // contact does not count. Each touching cell records the new one, and the
                        // new node records each of them.
                        if ((Mathf.Abs(pos[0] - waiteTodel[i][0]) == 1 && pos[1] == waiteTodel[i][1]) ||
                            (Mathf.Abs(pos[1] - waiteTodel[i][1]) == 1 && pos[0] == waiteTodel[i][0]))
                        {

                            linkFish[i].link.Add(pos);

                            node.pos = pos;
                            node.link.Add(linkFish[i].pos);

                            handled = true;
                        }
                    }
                }
            }
        }

        // A tap that touches none of the chain discards the whole selection, removes its
        // crosshairs and starts a new chain at this cell.
        if (!handled)
        {
            //消除效果和链接信息
            foreach (int[] p in waiteTodel)
            {
                if (Auxfun.gm.board[p[0], p[1]].piece.effect != null)
                {
                    Destroy(Auxfun.gm.board[p[0],p[1]].piece.effect);
                }
            }
            waiteTodel.Clear();
            waiteTodel.Add(pos);
            linkFish.Clear();
            LinkNode lnd = new LinkNode();
            lnd.pos = pos;
            linkFish.Add(lnd);
            Auxfun.gm.CreatEffectCrosshair(Auxfun.gm.board[pos[0], pos[1]].piece);
        }
        else if (!deselected)
        {
            waiteTodel.Add(pos);
            linkFish.Add(node);
            Auxfun.gm.CreatEffectCrosshair(Auxfun.gm.board[pos[0], pos[1]].piece);
        }
        // At eight cells each piece gets the ice arrow animation, is hidden after 0.5 seconds and
        // is destroyed after 1.1 seconds with value 50.
        if (waiteTodel.Count >= 8)
        {
            foreach (int[] pt in waiteTodel)
            {
                gm.board[pt[0], pt[1]].piece.isCreatEffect = false;
                gm.EffectScript.doAnim(EffectType.ICEAROOW, gm.board[pt[0], pt[1]].position);
                StartCoroutine(wati(gm.board[pt[0], pt[1]].piece.thisPiece));
                StartCoroutine(gm.destroyInTime(pt[0], pt[1], delay+1, value));
            }
            return true;
        }

        return false;
    }

    IEnumerator wati(GameObject go)
    {
        yield return new WaitForSeconds(0.5f);
        go.SetActive(false);
    }
}
