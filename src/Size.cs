/*
 * At start, sizes the grid cells so that ratio of them span the panel width, each narrowed by
 * offset, keeping the height: width 600, ratio 3, offset 10 gives 190.
 */
using UnityEngine;
using UnityEngine.UI;
public class Size : MonoBehaviour
{
    GridLayoutGroup inventoryGrid;
    GameObject inventoryPanel;
    public int ratio;
    public int offset;
    private void Start()
    {
        inventoryPanel = this.transform.gameObject;
        inventoryGrid = inventoryPanel.GetComponent<GridLayoutGroup>();
        inventoryGrid.cellSize = new Vector2(inventoryPanel.GetComponent<RectTransform>().rect.width / ratio - offset, inventoryGrid.cellSize.y);
    }
}
