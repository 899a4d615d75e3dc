// Stand-in for UniRx (reactive extensions for Unity): not the real library. Only the few operators the game uses, run on the engine's frames.
using System;
using System.Collections;
using UnityEngine;

namespace UniRx
{
    public interface IObserver<T>
    {
        void OnNext(T value);
        void OnError(Exception error);
        void OnCompleted();
    }

    public interface IObservable<T>
    {
        IDisposable Subscribe(IObserver<T> observer);
    }

    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    public static class Disposable
    {
        public static IDisposable Create(Action dispose)
        {
            return new ActionDisposable(dispose);
        }

        public static readonly IDisposable Empty = new ActionDisposable(() => { });

        class ActionDisposable : IDisposable
        {
            Action dispose;

            public ActionDisposable(Action dispose)
            {
                this.dispose = dispose;
            }

            public void Dispose()
            {
                Action run = dispose;
                dispose = null;
                if (run != null)
                    run();
            }
        }
    }

    public static class Observable
    {
        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return new AnonymousObservable<T>(subscribe);
        }

        public static IObservable<T> Return<T>(T value)
        {
            return Create<T>(observer => {
                observer.OnNext(value);
                observer.OnCompleted();
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Passes each value and the completion on after the delay, counted in unscaled time on the
        /// engine's frames. Disposing drops what is still waiting.
        /// </summary>
        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Create<T>(observer => {
                bool isDisposed = false;
                Action<Action> later = action => MicroCoroutineRunner.Run(wait((float)dueTime.TotalSeconds, () => {
                    if (isDisposed == false)
                        action();
                }));
                // An error waits out the delay like a value here, whereas Rx's Delay, which UniRx
                // follows, passes an error on at once.
                IDisposable subscription = source.Subscribe(new AnonymousObserver<T>(
                    value => later(() => observer.OnNext(value)),
                    error => later(() => observer.OnError(error)),
                    () => later(observer.OnCompleted)));
                return Disposable.Create(() => {
                    isDisposed = true;
                    subscription.Dispose();
                });
            });
        }

        /// <summary>
        /// Runs the coroutine one step per frame; emits Unit when it ends, then completes.
        /// Disposing stops it before its next step.
        /// </summary>
        public static IObservable<Unit> FromMicroCoroutine(Func<IEnumerator> coroutine)
        {
            return Create<Unit>(observer => {
                bool isDisposed = false;
                MicroCoroutineRunner.Run(step(coroutine(), () => isDisposed, () => {
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                }));
                return Disposable.Create(() => isDisposed = true);
            });
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, error => { throw error; }, () => { }));
        }

        static IEnumerator wait(float seconds, Action then)
        {
            // Counts Time.unscaledDeltaTime, so a delay here ignores Time.timeScale; UniRx's
            // default main-thread scheduler for Delay counts scaled time.
            for (float tick = 0f; tick < seconds; tick += Time.unscaledDeltaTime)
                yield return null;
            then();
        }

        static IEnumerator step(IEnumerator coroutine, Func<bool> isDisposed, Action onEnd)
        {
            while (true)
            {
                if (isDisposed())
                    yield break;
                if (coroutine.MoveNext() == false)
                    break;
                yield return null;
            }
            onEnd();
        }

        /// <summary>
        /// Forwards to the subscriber until it completes, fails or is disposed, so a sequence ends
        /// once.
        /// </summary>
        class AnonymousObservable<T> : IObservable<T>
        {
            readonly Func<IObserver<T>, IDisposable> subscribe;

            public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
            {
                this.subscribe = subscribe;
            }

            public IDisposable Subscribe(IObserver<T> observer)
            {
                bool isStopped = false;
                var guarded = new AnonymousObserver<T>(
                    value => { if (isStopped == false) observer.OnNext(value); },
                    error => { if (isStopped == false) { isStopped = true; observer.OnError(error); } },
                    () => { if (isStopped == false) { isStopped = true; observer.OnCompleted(); } });
                IDisposable inner = subscribe(guarded) ?? Disposable.Empty;
                return Disposable.Create(() => {
                    isStopped = true;
                    inner.Dispose();
                });
            }
        }

        class AnonymousObserver<T> : IObserver<T>
        {
            readonly Action<T> onNext;
            readonly Action<Exception> onError;
            readonly Action onCompleted;

            public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
            {
                this.onNext = onNext;
                this.onError = onError;
                this.onCompleted = onCompleted;
            }

            public void OnNext(T value) { onNext(value); }
            public void OnError(Exception error) { onError(error); }
            public void OnCompleted() { onCompleted(); }
        }
    }
}
