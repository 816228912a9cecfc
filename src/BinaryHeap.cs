/*
 * Min-heap of iBinaryHeapData ordered by CompareValue, kept in a flat list where the children of
 * index i sit at 2i+1 and 2i+2. Push and UpdateValue sift an item up. Pop moves the last item to
 * the top and sifts it down. All of them compare only with a strict less-than, so equal values
 * never swap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BinaryHeap<T> where T : iBinaryHeapData
{
    private List<T> _data = new List<T>();

    public void Push(T newNode)
    {
        //加入父堆
        _data.Add(newNode);
        int nCurdataCoun = _data.Count;

        if (nCurdataCoun == 1)
            return;

        // nCurIndex is the new item's 1-based position, so nCurIndex / 2 - 1 is its parent's
        // 0-based index. For example, pushing 0 onto [1,3,2] gives position 4 and parent 1 (value
        // 3), so they swap; then position 2 and parent 0 (value 1), so they swap again; position 1
        // then stops at the root.
        int nCurIndex = nCurdataCoun;
        int nPerIndex = nCurIndex / 2 - 1;
        while (CompareTwoNode(newNode, _data[nPerIndex])) // 从最后一个父节点开始寻找，直到找到比其大的父节点
        {
            //交换两个元素
            T aPreData = _data[nPerIndex];
            _data[nPerIndex] = newNode;
            _data[nCurIndex - 1] = aPreData;

            //缩父堆
            nCurIndex = nCurIndex / 2;
            if (nCurIndex == 1)//新节点中的值小于所有值
                break;
            //索引更新
            nPerIndex = nCurIndex / 2 - 1;
        }
    }

    public T Pop()
    {
        // The heap must not be empty, because reading _data[0] on an empty list throws.
        T aRet = _data[0];

        int nCurdataCoun = _data.Count;
        if (nCurdataCoun == 1)
        {
            _data.RemoveAt(0);
            return aRet;
        }

        int nCurIdex = 0;//堆顶索引
        int nChildIndex = (nCurIdex + 1) * 2 - 1;//左节点索引
        int nRealChildIdex = 0;//最小的子节点索引

        //最后一个节点移动到父堆头部，并删除最后一个节点
        _data[0] = _data[nCurdataCoun - 1];
        T aNewTopNode = _data[0];
        _data.RemoveAt(nCurdataCoun - 1);

        //更新数量
        nCurdataCoun = _data.Count;
        //遍历每排节点
        while (nChildIndex < nCurdataCoun)
        {
            //在子节点中寻找最小的参数
            if (nChildIndex + 1 == nCurdataCoun)//如果只有一个子节点
            {
                nRealChildIdex = nChildIndex;
            }
            else
            {
                // On a tie the right child is chosen, since the left one wins only when it is
                // strictly smaller.
                nRealChildIdex = CompareTwoNode(_data[nChildIndex], _data[nChildIndex + 1]) ? nChildIndex : (nChildIndex + 1);
            }

            // Stop once the smaller child is not strictly below the moved item; this keeps the
            // heap order.
            if (!CompareTwoNode(_data[nRealChildIdex],aNewTopNode))//如果最小的子节点大于新的父节点
                break;

            //交换两个元素
            T aChildData = _data[nRealChildIdex];
            _data[nRealChildIdex] = aNewTopNode;
            _data[nCurIdex] = aChildData;

            nCurIdex = nRealChildIdex;
            nChildIndex = (nCurIdex + 1) * 2 - 1;
        }

        return aRet;
    }

    public void UpdateValue(T aData)
    {
        // This only sifts up, so it restores order only after aData's CompareValue has dropped.
        // aData must be in the heap, and IndexOf finds its first equal entry.
        int nCurIndex = _data.IndexOf(aData) + 1;
        if (nCurIndex == 1)
            return;

        int nPerIndex = nCurIndex / 2 - 1;
        while (CompareTwoNode(aData, _data[nPerIndex])) // 从最后一个父节点开始寻找，直到找到比其大的父节点
        {
            //交换两个元素
            T aPreData = _data[nPerIndex];
            _data[nPerIndex] = aData;
            _data[nCurIndex - 1] = aPreData;

            //缩父堆
            nCurIndex = nCurIndex / 2;
            if (nCurIndex == 1)//新节点中的值小于所有值
                break;
            //索引更新
            nPerIndex = nCurIndex / 2 - 1;
        }
    }

    public int Count { get { return _data.Count; } }

    public bool Contains(T aData)
    {
        return _data.Contains(aData);
    }

    bool CompareTwoNode(T aData1, T aData2)
    {
        return aData1.CompareValue < aData2.CompareValue;
    }

    public void Log()
    {
        // Prints CompareValue level by level, one line per tree level, separated by tabs; the heap
        // must not be empty.
        string aLog = "";
        Queue<T> newDataQueue = new Queue<T>();
        newDataQueue.Enqueue(_data[0]);

        List<List<T>> ltData = new List<List<T>>();

        while (newDataQueue.Count > 0)
        {
            List<T> ltChild = new List<T>();
            while (newDataQueue.Count > 0)
            {
                ltChild.Add(newDataQueue.Dequeue());
            }

            List<T> ltRealChild = new List<T>();
            foreach (var item in ltChild)
            {
                ltRealChild.Add(item);
                int nCurIndex = _data.IndexOf(item) + 1;
                int nCurChildIndex1 = nCurIndex * 2 - 1;
                if (_data.Count > nCurChildIndex1)
                {
                    newDataQueue.Enqueue(_data[nCurChildIndex1]);
                }

                int nCurChildIndex2 = nCurIndex * 2;
                if (_data.Count > nCurChildIndex2)
                {
                    newDataQueue.Enqueue(_data[nCurChildIndex2]);
                }
            }
            ltData.Add(ltRealChild);
        }

        for (int i = 0; i < ltData.Count; i++)
        {
            for (int j = 0; j < ltData[i].Count; j++)
            {
                aLog += ltData[i][j].CompareValue + "\t";
            }
            aLog += "\n";
        }

        Debug.Log(aLog);
    }

    void LoopLog(int nIndex, int nLayer, ref string aLog)
    {
    }
}
