// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller): a list whose delegate gives the
// number of cells and each cell's view. There is no layout here, so every cell is made at once.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        // Views of one identifier are pooled together; the prefab's name when left empty.
        public string cellIdentifier;
        [HideInInspector] public int cellIndex, dataIndex;
        [HideInInspector] public bool active;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        IEnhancedScrollerDelegate _delegate;
        bool reloadData;
        readonly List<EnhancedScrollerCellView> activeCells = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> recycledCells = new List<EnhancedScrollerCellView>();

        // Setting the delegate reloads the data on the next Update.
        public IEnhancedScrollerDelegate Delegate
        {
            get { return _delegate; }
            set { _delegate = value; reloadData = true; }
        }

        void Update()
        {
            if (reloadData) ReloadData();
        }

        // Recycles the cells shown, then asks the delegate for every cell and puts each view under
        // the scroller in order. The scroll position would only place the views in a layout.
        public void ReloadData(float scrollPositionFactor = 0)
        {
            reloadData = false;
            foreach (var cell in activeCells)
            {
                if (cell == null) continue;
                cell.active = false;
                cell.gameObject.SetActive(false);
                recycledCells.Add(cell);
            }
            activeCells.Clear();
            if (_delegate == null) return;
            int count = _delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++)
            {
                var cell = _delegate.GetCellView(this, i, i);
                if (cell == null) continue;
                cell.dataIndex = i;
                cell.cellIndex = i;
                cell.active = true;
                cell.transform.SetParent(transform, false);
                cell.transform.SetAsLastSibling();
                cell.gameObject.SetActive(true);
                activeCells.Add(cell);
            }
        }

        // A recycled view of the prefab's identifier, or a new copy of the prefab.
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            string id = string.IsNullOrEmpty(cellPrefab.cellIdentifier) ? cellPrefab.name : cellPrefab.cellIdentifier;
            int index = recycledCells.FindIndex(c => c != null && c.cellIdentifier == id);
            EnhancedScrollerCellView cell;
            if (index >= 0)
            {
                cell = recycledCells[index];
                recycledCells.RemoveAt(index);
            }
            else
            {
                cell = Instantiate(cellPrefab);
                cell.cellIdentifier = id;
            }
            cell.transform.SetParent(transform, false);
            return cell;
        }
    }
}
