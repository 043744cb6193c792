/*
 * Builds the store's item list under this transform, one item per database swimring row. The
 * existing first child acts as the template for index 0, and later rows are instantiated from
 * m_SwimringItem one frame apart, each offset by m_Offset. After the build, the box collider is
 * sized to cover the list. Show/CloseSwimringSelect let other code move the selection icon to the
 * item of a given ring type.
 */
using UnityEngine;
using System.Collections;

public class CSSwimringStoreScript : MonoBehaviour {
	
	public GameObject m_SwimringItem;
	
	[System.Serializable]
	public class CSSwimringTypeData {
		public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;
	}
	
	public CSSwimringTypeData[] m_SwimringTypeDataArray;
	
	public Vector3 m_Offset;

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened store.
	/// </summary>
	public static CSSwimringStoreScript m_Instance;
	
	private void Awake() {
		m_Instance = this;
	}
	
	private void Start () {
		
		Initial();
	}
	
	/// <summary>
	/// Refreshes items on re-enable. One child or fewer means DoInitial has not yet built the list.
	/// Child i holds data index i; a build cut short by disabling goes on from the items already there.
	/// </summary>
	private void OnEnable() {
		if (transform.GetChildCount() <=1) {
			return;
		}
		
		int dataCount = CSDataBaseScript.GetInstance().m_SwimringDataArray.Length;
		
		for (int i = 0; i < transform.GetChildCount() ; i++) {
			transform.GetChild(i).gameObject.SendMessage("InitialItem", i); 
		}
		if (transform.GetChildCount() < dataCount) {
			Initial();
		}
	}
	
	/// <summary>
	/// The coroutine yields after every row, so a long list is built across frames. Child 0 must
	/// already exist, because it receives row 0 and supplies the base position. Rows whose child
	/// index already exists are skipped here, which lets a rerun after OnEnable add only the
	/// missing items.
	/// </summary>
	private IEnumerator DoInitial() {
		
		Vector3 firstpos = Vector3.zero;
		int count = CSDataBaseScript.GetInstance().m_SwimringDataArray.Length;
		
		//init data
		for (int i = 0 ; i <count; i++) {
			if (i == 0) {
				//send data to item
				Transform first = transform.GetChild(0);
				first.gameObject.SendMessage("InitialItem", i);
				firstpos = first.localPosition;
			} else if (i >= transform.GetChildCount()) {
				//create new item
				GameObject item = Instantiate(m_SwimringItem, Vector3.zero, Quaternion.identity) as GameObject;
				item.SendMessage("InitialItem", i);
				item.transform.parent = transform;
				// Item i sits at firstpos + m_Offset * i; with m_Offset = (0, -120, 0), item 3 is
				// placed 360 units below the first.
				item.transform.localPosition = firstpos + m_Offset * i;
				item.transform.localScale = Vector3.one;
			}
			yield return null;
		}
		
		BoxCollider bc = GetComponent<BoxCollider>();
		if (bc) {
			// The size grows with twice the total offset span plus a fixed margin. With m_Offset =
			// (0, -120, 0) and 5 rows, this gives a width of 700 and a height of 120 * 5 * 2 + 600
			// = 1800.
			bc.size = new Vector3(Mathf.Abs(m_Offset.x) * count *2 + 700 , Mathf.Abs(m_Offset.y) * count * 2 + 600, 0); 
		}
		
		yield return null; 
	}
	
	
	private void Initial() {
		StartCoroutine(DoInitial());
	}
	
	
	/// <summary>
	/// Stops at the first child whose item type matches, so only one item's icon is animated out.
	/// </summary>
	public void CloseSwimringSelect(CSGlobalDefineScript.SWIMRING_TYPE type) {
		foreach (Transform t in transform) {
			if (t == null) {
				continue;
			}
			
			CSSwimringStoreItemScript si = t.GetComponent<CSSwimringStoreItemScript>(); 
			if (si && si.m_SwimringType == type) {
				si.Select(false);
				break;
			}			
		}
	}
	
	/// <summary>
	/// Like CloseSwimringSelect, only the first matching item is changed; it plays the grow-in
	/// animation.
	/// </summary>
	public void ShowSwimringSelect(CSGlobalDefineScript.SWIMRING_TYPE type) {
		foreach (Transform t in transform) {
			if (t == null) {
				continue;
			}
			
			CSSwimringStoreItemScript si = t.GetComponent<CSSwimringStoreItemScript>(); 
			if (si && si.m_SwimringType == type) {
				si.Select(true);
				break;
			}			
		}
	}
}
