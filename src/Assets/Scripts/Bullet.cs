/*
 * Fires one bullet at a time along the chain of checkpoints ahead of the sphere. Shoot spends a
 * bullet, starts it at the Sphere and aims it at the checkpoint next to GoCheck's index in the
 * riding direction. Update then moves it from checkpoint to checkpoint at speedKoef times the ride
 * speed, until distance checkpoints have been reached or the chain runs out, and parks it at
 * height 500 again. The Shoot button is hidden at the start and during a flight, and shown again
 * when bullets remain and the game is not paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bullet : MonoBehaviour
{
	public int sizeOfBullet;          //колличество пуль
	public Transform bullet;          //объект с OnBullet
	public int distance = 20;         //через сколько чекпоинтов летит пуля
	public float speedKoef = 3;       //во сколько раз быстрее сферы
	private Button shoot;
	private LevelTask levelTask;
	private GoCheck check;
	private bool isShooting;
	private int target, step, left;

	void Start()
	{
		GameObject go = GameObject.Find("Shoot");
		if (go) {
			shoot = go.GetComponent<Button>();
			shoot.image.enabled = false;
		}
		levelTask = gameObject.GetComponent<LevelTask>();
		check = gameObject.GetComponent<GoCheck>();
	}

	void Update()
	{
		if (!isShooting) return;
		Vector3 point = new Vector3(check.X[target], check.Y[target], check.Z[target]);
		bullet.position = Vector3.MoveTowards(bullet.position, point, GoCheck.GetAllSpeed() * speedKoef * Time.deltaTime);
		// With 0.08 counted as arrival, riding forward from index 10 with distance 20 aims at
		// checkpoints 11 up to 30.
		if (Vector3.Distance(bullet.position, point) < 0.08f) {
			target += step;
			// The flight ends after distance checkpoints have been reached, or earlier when the
			// next target would fall outside 0..size−1.
			if (--left <= 0 || target < 0 || target >= check.size) {
				isShooting = false;
				bullet.position = new Vector3(0, 500, 0);
				if (shoot && sizeOfBullet > 0 && !Static.isPaused) shoot.image.enabled = true;
			}
		}
	}

	public void AddBullet()
	{
		sizeOfBullet++;
		if (shoot && !Static.isPaused && !isShooting) shoot.image.enabled = true;
	}

	public bool IsShooting()
	{
		return isShooting;
	}

	public void Shoot()
	{
		if (sizeOfBullet <= 0 || Static.isPaused || isShooting) return;
		sizeOfBullet--;
		isShooting = true;
		if (shoot) shoot.image.enabled = false;
		if (levelTask.toGetObjectsInOneShoot && !levelTask.GetObjectsInOneShoot.HasDone) {
			levelTask.GetObjectsInOneShoot.SetTempMust(0);
		}
		step = Static.isRevers ? -1 : 1;
		target = GoCheck.GetIndex() + step; //GoCheck держит index в 0..size-3 (вперёд) и 2..size-1 (назад)
		left = distance;
		bullet.position = GameObject.Find("Sphere").transform.position;
	}
}
