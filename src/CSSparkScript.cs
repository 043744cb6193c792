using UnityEngine;
using System.Collections.Generic;

using Holoville.HOTween;

/// <summary>
/// Spark pool. m_InstanceList holds idle sparks and m_PoolList holds sparks in flight.
/// </summary>
public class CSSparkScript : MonoBehaviour
{
	public GameObject[] m_Sparks;
	public int m_BackupCount = 10;

	protected List<GameObject> m_InstanceList = new List<GameObject>();
	protected List<GameObject> m_PoolList = new List<GameObject>();

	protected Vector3 m_TargetPosition;

	void Start()
	{
		m_InstanceList.Clear();
		m_PoolList.Clear();

		foreach (GameObject go in m_Sparks)
		{
			m_InstanceList.Add(go);
			// The prefab counts as one of m_BackupCount. Three prefabs with a count of 10 give 30
			// idle sparks. A count of 1 or less keeps only the prefab.
			for (int i = 0; i < m_BackupCount - 1; i++)
			{
				GameObject o = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
				o.transform.parent = transform;
				o.transform.localPosition = go.transform.localPosition;
				o.transform.localScale = go.transform.localScale;
				
				m_InstanceList.Add(o);
				o.SetActiveRecursively(false);
			}

			go.SetActiveRecursively(false);
		}
	}

	public void Sparking(int count, Vector3 startpoint, Vector3 target)
	{
		for (int i = 0; i < count; i++)
		{
			// When every spark is in flight, the loop stops and the rest of count is dropped.
			if (m_InstanceList.Count <= 0)
				break;
			
			// A random idle spark is used, so the order of reuse is not fixed.
			int pos = Random.Range(0, m_InstanceList.Count);

			GameObject spark = m_InstanceList[pos];
			spark.SetActiveRecursively(true);
			spark.transform.localPosition = startpoint;
			
			UISprite sprite = spark.GetComponent<UISprite>();
			if (sprite != null)
			{
				sprite.color = Color.white;

				TweenParms parms = new TweenParms();
				parms.AutoKill(true);
				parms.Prop("color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
				parms.Ease(EaseType.EaseOutSine);
				// When the 2.5 s fade ends, SparkFinish puts the spark back in the idle list.
				parms.OnComplete(gameObject, "SparkFinish", spark, SendMessageOptions.DontRequireReceiver);

				HOTween.To(sprite, 2.5f, parms);
			}

			// Every spark needs a Rigidbody.
			spark.rigidbody.AddForce(new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(1.0f, 2.0f), 0.0f));

			m_PoolList.Add(spark);
			m_InstanceList.Remove(spark);
		}

		// Only MoveToPlus reads the target.
		m_TargetPosition = target;
	}

	public void MoveToPlus(GameObject obj)
	{
		// The flight to the target ends the spark, so its fade no longer does.
		HOTween.Kill(obj.GetComponent<UISprite>());
		TweenParms parms = new TweenParms();
		parms.AutoKill(true);
		parms.Prop("localPosition", m_TargetPosition);
		parms.Ease(EaseType.EaseOutQuart);
		parms.OnComplete(gameObject, "SparkFinish", obj, SendMessageOptions.DontRequireReceiver);
		
		HOTween.To(obj.transform, 1.0f, parms);
	}

	public void SparkFinish(GameObject obj)
	{
		obj.SetActiveRecursively(false);
		// Velocity is cleared so a reused spark does not carry over the motion from its last
		// flight.
		obj.rigidbody.velocity = Vector3.zero;
		m_InstanceList.Add(obj);
		m_PoolList.Remove(obj);
	}
}
