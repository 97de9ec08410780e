/*
 * Provides small per-frame actions. A runner calls act with the frame's delta and a target
 * transform, and act returns true once the action is finished. ActionSequence runs its steps one
 * after another and ActionRunnable calls a delegate once. ActionDelay turns accumulated time into
 * an alpha from 0 to 1, which ActionMoveTo eases into localPosition and ActionScaleTo into
 * localScale. Progress lives in fields and there is no reset, so each instance is used once.
 */
using UnityEngine;

namespace EvmeTo
{
    public delegate void Runnable();

    /// <summary>
    /// One step of an Actor; act returns true once the action is done.
    /// </summary>
    public abstract class Action
    {
        public abstract bool act(float delta, Transform target);
    }

    public class ActionSequence : Action
    {
        private Action[] actions;
        /// <summary>
        /// index is the step now running; it only grows.
        /// </summary>
        private int index = 0;

        public ActionSequence(params Action[] actions)
        {
            this.actions = actions;
        }

        public override bool act(float delta, Transform target)
        {
            // A finished step hands on at once, so steps of no duration run in the same frame.
            while (index < actions.Length && actions[index].act(delta, target))
            {
                index++;
                // The step that just ended has used up this frame's delta, so the next one starts
                // from zero time.
                delta = 0;
            }
            return index == actions.Length;
        }
    }

    public class ActionRunnable : Action
    {
        private Runnable runnable;

        public ActionRunnable(Runnable runnable)
        {
            this.runnable = runnable;
        }

        public override bool act(float delta, Transform target)
        {
            runnable();
            return true;
        }
    }

    public class ActionDelay : Action
    {
        private float duration;
        private float time = 0;

        public ActionDelay(float duration)
        {
            this.duration = duration;
        }

        public override bool act(float delta, Transform target)
        {
            time += delta;
            // For example, duration 0.5 after 0.2 gives alpha 0.4, and past 0.5 alpha stays 1.
            // Time beyond the duration is dropped. A zero or negative duration finishes on the
            // first call.
            float alpha = duration > 0 ? System.Math.Min(time / duration, 1) : 1;
            update(alpha, target);
            return alpha >= 1;
        }

        /// <summary>
        /// Timed actions set their target from alpha, 0 at the start to 1 at the end.
        /// </summary>
        protected virtual void update(float alpha, Transform target)
        {
        }
    }

    public class ActionMoveTo : ActionDelay
    {
        private float x, y;
        private Interpolation interpolation;
        private Vector3 start;
        private bool begun = false;

        public ActionMoveTo(float x, float y, float duration, Interpolation interpolation) : base(duration)
        {
            this.x = x;
            this.y = y;
            this.interpolation = interpolation;
        }

        protected override void update(float alpha, Transform target)
        {
            // The start is read on the first update rather than at construction, so a move queued
            // behind other steps starts from wherever the target is by then.
            if (!begun)
            {
                begun = true;
                start = get(target);
            }
            // Only x and y are eased, and z keeps its start value. For example, from x 0 to x 2 at
            // a progress of 0.25, x is 0.5.
            float a = interpolation.apply(alpha);
            set(target, new Vector3(start.x + (x - start.x) * a, start.y + (y - start.y) * a, start.z));
        }

        protected virtual Vector3 get(Transform target)
        {
            return target.localPosition;
        }

        protected virtual void set(Transform target, Vector3 value)
        {
            target.localPosition = value;
        }
    }

    public class ActionScaleTo : ActionMoveTo
    {
        /// <summary>
        /// Without an interpolation, the scale changes linearly.
        /// </summary>
        public ActionScaleTo(float x, float y, float duration) : this(x, y, duration, Interpolation.linear)
        {
        }

        public ActionScaleTo(float x, float y, float duration, Interpolation interpolation) : base(x, y, duration, interpolation)
        {
        }

        /// <summary>
        /// Scaling reuses the move logic on localScale, so z scale is kept and only x and y scale
        /// change.
        /// </summary>
        protected override Vector3 get(Transform target)
        {
            return target.localScale;
        }

        protected override void set(Transform target, Vector3 value)
        {
            target.localScale = value;
        }
    }
}
