/*
 * Shows play time as h:mm:ss, followed by frames counted over the last second and
 * Car.carList.Count.
 */
using UnityEngine;
using System;

public class PlayTime : MonoBehaviour 
{

	int     fpsCount;
	float   oneSecond;
	private	int	fps;
	
	private UILabel label;
	
	void Awake()
	{
		label = GetComponent< UILabel >();
	}
	

	void Start () 
	{	
	}
	
	void Update () 
	{
		int 	sec;
		int 	min;
		int 	hour;
		

		int     time = (int)Player.instance.playTime;

		// The seconds are split by repeated mod and divide, so 3725 becomes 1:02:05.
		sec = time % 60;
		time /= 60;
		min = time % 60;
		time /= 60;
		hour = time;

		this.oneSecond += Time.deltaTime;
		this.fpsCount++;
		if( this.oneSecond >= 1 ){
		    this.fps = this.fpsCount;
		    this.fpsCount = 0;
		    // Subtracting one second, rather than zeroing, keeps the overshoot for the next count.
		    this.oneSecond--;
		}
		this.label.text = string.Format( "{0}:{1:00}:{2:00} ({3}:{4})", hour, min, sec, fps, Car.carList.Count );
	}

}
