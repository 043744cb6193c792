/*
 * Launches short-lived spark effects from a fixed pool of objects. Start fills the idle list with
 * each template plus m_BackupCount-1 copies, all inactive. Sparking takes random idle sparks, sets
 * them at the start point, fades them out over 2.5s and pushes them upward with a random force.
 * MoveToPlus cancels a spark's fade and tweens it to the last target. SparkFinish, reached from
 * either tween, deactivates the spark and returns it to the idle list.
 */
using UnityEngine;
using System.Collections.Generic;

using Holoville.HOTween;

/// <summary>
/// Spark pool. m_IdleList holds idle sparks and m_FlyingList holds sparks in flight.
/// </summary>
public class CSSparkScript : MonoBehaviour
{
	public GameObject[] m_Sparks;
	/// <summary>
	/// Pool size per template, counting the template itself. Example: 3 templates with 10 gives 30
	/// pooled sparks.
	/// </summary>
	public int m_BackupCount = 10;

	protected List<GameObject> m_IdleList = new List<GameObject>();
	protected List<GameObject> m_FlyingList = new List<GameObject>();

	/// <summary>
	/// One target shared by all sparks and overwritten by each Sparking call, so MoveToPlus always
	/// uses the latest target.
	/// </summary>
	protected Vector3 m_TargetPosition;

	void Start()
	{
		m_IdleList.Clear();
		m_FlyingList.Clear();

		foreach (GameObject go in m_Sparks)
		{
			m_IdleList.Add(go);
			for (int i = 0; i < m_BackupCount - 1; i++)
			{
				GameObject copy = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
				copy.transform.parent = transform;
				copy.transform.localPosition = go.transform.localPosition;
				copy.transform.localScale = go.transform.localScale;
				
				m_IdleList.Add(copy);
				copy.SetActiveRecursively(false);
			}

			go.SetActiveRecursively(false);
		}
	}

	public void Sparking(int count, Vector3 startpoint, Vector3 target)
	{
		for (int i = 0; i < count; i++)
		{
			// When the pool runs out, fewer than count sparks are launched.
			if (m_IdleList.Count <= 0)
				break;
			
			int index = Random.Range(0, m_IdleList.Count);

			GameObject spark = m_IdleList[index];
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
				// When the fade ends, SparkFinish on this object returns the spark to the pool.
				parms.OnComplete(gameObject, "SparkFinish", spark, SendMessageOptions.DontRequireReceiver);

				HOTween.To(sprite, 2.5f, parms);
			}

			// The x force is in [-1, 1] and the y force in [1, 2], so each spark starts off with
			// an upward push.
			spark.rigidbody.AddForce(new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(1.0f, 2.0f), 0.0f));

			m_FlyingList.Add(spark);
			m_IdleList.Remove(spark);
		}

		m_TargetPosition = target;
	}

	public void MoveToPlus(GameObject spark)
	{
		// The flight to the target ends the spark, so its fade no longer does.
		HOTween.Kill(spark.GetComponent<UISprite>());
		TweenParms parms = new TweenParms();
		parms.AutoKill(true);
		parms.Prop("localPosition", m_TargetPosition);
		parms.Ease(EaseType.EaseOutQuart);
		parms.OnComplete(gameObject, "SparkFinish", spark, SendMessageOptions.DontRequireReceiver);
		
		HOTween.To(spark.transform, 1.0f, parms);
	}

	public void SparkFinish(GameObject spark)
	{
		spark.SetActiveRecursively(false);
		// Velocity is cleared so a reused spark starts from rest.
		spark.rigidbody.velocity = Vector3.zero;
		m_IdleList.Add(spark);
		m_FlyingList.Remove(spark);
	}
}
