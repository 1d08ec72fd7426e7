/*
 * Animates integers: each Reactive_int listens to a Persistant_int and, stepped every frame by the
 * React component, slides its current value toward the new one over two seconds, raising OnChange
 * whenever the whole-number value changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class React : MonoBehaviour {
  public static React I = null;
  public List<Reactive_int> lst = new List<Reactive_int>();

  /// <summary>
  /// Reactive_int's constructor registers through I, so a React must be constructed first.
  /// </summary>
  public React() { React.I=this; }

  public void Add(Reactive_int r){
    lst.Add(r);
  }

  public void Update () {
    foreach(Reactive_int r in lst)
      r.Step();
  }
}

public class Reactive_int {
  public int prev;
  public int current;
  public int next;
  public int prev_current;
  public float time;
  public Persistant_int p;

  public event System.Action<float> OnChange;

  public Reactive_int(Persistant_int pi) {
    p = pi;
    p.Do(delegate(int x) {NextValue(x);});
    React.I.Add(this);
  }

  public void NextValue(int x){
    // Starting from the shown value lets a new target take over mid-animation without a jump.
    prev = current;
    time = Time.time;
    next = x;
  }

  public void Do(System.Action<float> dostuff) {
    OnChange+=dostuff;
  }

  public void Step () {
    // t runs from 0 to 1 over two seconds; with prev 100 and next 200, one second in gives 150.
    float t = (Time.time-time)/2;
    if(t<0) t=0; if(t>1) t=1; // Mathf.Clamp
    current = (int)(prev*(1-t) + t * next);
    if(current==prev_current) return;
    prev_current=current;
    if(OnChange!=null)
      OnChange(current);
  }
}
