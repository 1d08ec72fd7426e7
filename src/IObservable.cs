/*
 * A value that can be read with Get and watched through observer callbacks.
 */
using System;

public interface IObservable<T> {

    T    Get();

    void addObserver(Action<T> act);
    void removeObserver(Action<T> act);

}
