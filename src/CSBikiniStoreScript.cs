using UnityEngine;
using System.Collections;

/// <summary>
/// Bikini list. Child 0 is the existing first row; every later entry gets a clone of m_BikiniItem,
/// spaced by m_Offset.
/// </summary>
public class CSBikiniStoreScript : MonoBehaviour {
	public	GameObject	m_BikiniItem;
	
	[System.Serializable]
	public class CSBikiniTypeData{
		public	CSGlobalDefineScript.BIKINI_TYPE	m_BikiniType;
	}
	public	CSBikiniTypeData[]	m_BikiniTypeDataArray;
	
	public	Vector3	m_Offset;
	
	public	static	CSBikiniStoreScript	m_Instance;
	
	void Awake(){ m_Instance = this; }
	
	void Start () { Initial(); }
	void OnEnable(){
		// Skipped until DoInitial has added rows. Each row is refreshed from its own entry, and a
		// build cut short by disabling goes on from the rows already there.
		if(transform.GetChildCount() <= 1)	return;
		
		int _count = CSDataBaseScript.GetInstance().m_BikiniDataArray.Length;
		foreach(Transform t in this.transform){
			t.gameObject.SendMessage("InitialItem", t.GetComponent<CSBikiniStoreItemScript>().m_DataIndex);
		}
		if(transform.GetChildCount() < _count)	Initial();
	}
	
	/// <summary>
	/// Adds one row per frame. _placed counts only placed rows, so a skipped gift leaves no gap: if
	/// entry 2 is skipped, entry 3 sits at _firstpos + 2 * m_Offset.
	/// </summary>
	private IEnumerator DoInitial(){
		// 先暫時挪到 fixpos 後面 這樣才不會差一步
		Vector3 _firstpos = Vector3.zero;
		int _count = CSDataBaseScript.GetInstance().m_BikiniDataArray.Length;
		int _placed = 0;
		for(int i=0;i<_count;++i){
			if(i == 0){
				Transform _first = this.transform.GetChild(0);
				_first.gameObject.SendMessage("InitialItem", i);
				_firstpos = _first.localPosition;
			}else{
				// 如果是教學最後一步驟, 而且 記錄檔上是贈品, 那就不顯示
				if(
					CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END
					&& CSDataBaseScript.GetInstance().m_BikiniDataArray[i].m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.PRESENT_TYPE
					&& CSSaveDataScript.m_BikiniSaveArray[(int)CSDataBaseScript.GetInstance().m_BikiniDataArray[i].m_BikiniType].m_Count == 0
				){
					// This bypasses both _placed++ and the frame wait.
					continue;
				}else if(_placed >= this.transform.GetChildCount()){
					GameObject _bikiniitem = Instantiate(m_BikiniItem, Vector3.zero, Quaternion.identity) as GameObject;
					_bikiniitem.SendMessage("InitialItem", i);
					_bikiniitem.transform.parent = this.transform;
					_bikiniitem.transform.localPosition = _firstpos + m_Offset * _placed;
					_bikiniitem.transform.localScale = Vector3.one;
				}
			}
			_placed++;
			yield return null;	
		}
		
		BoxCollider _bc = this.GetComponent<BoxCollider>();
		if(_bc){
			// Sized from all entries, skipped ones included. With m_Offset.x = 200 and 10 entries
			// the width is 200 * 10 * 2 + 700 = 4700.
			_bc.size = new Vector3(Mathf.Abs(m_Offset.x) * _count * 2f + 700f, Mathf.Abs(m_Offset.y) * _count * 2f + 600f, 0f);
		}
		
		yield return null;
	}
	
	private void Initial(){
		StartCoroutine(DoInitial());		
	}
	
	/// <summary>
	/// Only the first row of that type is toggled.
	/// </summary>
	public void CloseBikiniSelect(CSGlobalDefineScript.BIKINI_TYPE type){
		foreach(Transform t in this.transform){
			if(t == null)	continue;
			
			CSBikiniStoreItemScript _script = t.GetComponent<CSBikiniStoreItemScript>();
			if(_script && _script.m_BikiniType == type){ _script.Select(false); break; }
		}
	}
	
	public void ShowBikiniSelect(CSGlobalDefineScript.BIKINI_TYPE type){
		foreach(Transform t in this.transform){
			if(t == null)	continue;
			
			CSBikiniStoreItemScript _script = t.GetComponent<CSBikiniStoreItemScript>();
			if(_script && _script.m_BikiniType == type){ _script.Select(true); break; }
		}
	}
	
	private void Reset(){
		foreach(Transform t in this.transform){
			CSBikiniItemScript2 _item = t.GetComponent<CSBikiniItemScript2>();
			if(_item && _item.m_BuyButton){
				_item.m_BuyButton.SetActiveRecursively(false);	
			}
		}
	}
}
