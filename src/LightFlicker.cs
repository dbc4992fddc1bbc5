/*
 * Every ten seconds a timer arms a flicker run, during which Update toggles the light group at
 * random gaps of 0.8 to 2 seconds. After six toggles, the lights are forced on and the timer
 * restarts.
 */
using System;
using UnityEngine;

public class LightFlicker : MonoBehaviour
{
    public GameObject lightsChildren;

    private System.Timers.Timer _flickerTimer;
    private bool _bFlickering;
    private float _lastFlicker;
    private int _currentFlickers;
    private float _delta;

    private int _maxFlickers = 5;
    private bool bFlicker = true;

    void Start()
    {
        _flickerTimer = new System.Timers.Timer(10000);
        // System.Timers.Timer raises Elapsed on a thread-pool thread; the handler only stops the
        // timer and sets the flag that Update polls.
        _flickerTimer.Elapsed += (sender, e) =>
        {
            Debug.Log("TIMER");
            if (bFlicker && !_bFlickering)
            {
                _flickerTimer.Stop();
                _bFlickering = true;
            }
        };
        _flickerTimer.Start();
    }

    void Update()
    {
        if (_bFlickering && lightsChildren && _lastFlicker < Time.time - _delta)
        {
            Debug.Log("FLICK");
            lightsChildren.SetActive(!lightsChildren.activeSelf);
            _lastFlicker = Time.time;
            _delta = UnityEngine.Random.Range(0.8f, 2);
            _currentFlickers++;
        }

        // A count greater than five means six toggles have happened; the lights are switched on
        // whatever state the toggles left them in.
        if (_currentFlickers > _maxFlickers)
        {
            _currentFlickers = 0;
            _bFlickering = false;
            lightsChildren.SetActive(true);
            _flickerTimer.Start();
        }
    }

    void OnDestroy()
    {
        if (_flickerTimer != null)
        {
            _flickerTimer.Dispose();
        }
    }
}
