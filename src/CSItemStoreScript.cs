/*
 * Builds the store's list of rows, one for each store data entry, laid out from the first child in
 * steps of m_Offset. DoInitial reuses child 0 for entry 0 and creates a row, one per frame, only
 * for indexes past the current child count. It then sizes the BoxCollider to fit the list.
 * OnEnable refreshes every existing row by its index and resumes the build if rows are missing.
 */
using UnityEngine;

using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSItemStoreScript : MonoBehaviour {
	public GameObject			m_Item;
	public CSGlobalDefineScript.ITEMSTORE_TYPE[]			m_ItemTypeDataArray;
	public Vector3				m_Offset;
	
	void Start() {
		Initial ();
	}
	
	void OnEnable() {		
		if (transform.GetChildCount() <= 1) {
			return;	
		}
		
		int _count = CSDataBaseScript.GetInstance().m_ItemStoreDataArray.Length;
		for (int i = 0; i < transform.GetChildCount(); i++) {
			transform.GetChild(i).gameObject.SendMessage("InitialItem", i);
		}
		// A build cut short by disabling goes on from the rows already there.
		if (transform.GetChildCount() < _count) {
			Initial();
		}
	}

	IEnumerator DoInitial() {
		Vector3 _firstpos = Vector3.zero;
		int _count = CSDataBaseScript.GetInstance().m_ItemStoreDataArray.Length;
		for (int i = 0; i < _count; i++) {
			// Once the tutorial has ended, the last entry gets no row.
			if (i == _count-1 && CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END) {
				continue;	
			}
			if (i == 0) {
				Transform _first = transform.GetChild(0);
				_first.gameObject.SendMessage("InitialItem", i);
				_firstpos = _first.localPosition;
			} else if (i >= transform.GetChildCount()) {
			// Only an index with no existing child gets a new row, and row i is placed at child
			// 0's position plus i times m_Offset.
			GameObject _item = Instantiate(m_Item, Vector3.zero, Quaternion.identity) as GameObject;
			_item.SendMessage("InitialItem", i);
			_item.transform.parent = transform;
			_item.transform.localPosition = _firstpos + m_Offset * i;
			_item.transform.localScale = Vector3.one;
			}
			yield return null;
		}
		
		BoxCollider _bc = GetComponent<BoxCollider>();
		if (_bc) {
			// For example, an offset of (0, -150) with 5 entries gives a collider of 700 by 2100.
			_bc.size = new Vector3(Mathf.Abs(m_Offset.x)*_count*2 + 700.0f
								  ,Mathf.Abs(m_Offset.y)*_count*2 + 600.0f
								  ,0.0f);
		}
		
		yield return null;
	}

	void Initial() {
		StartCoroutine(DoInitial());
	}
}
