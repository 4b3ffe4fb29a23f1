/*
 * Measures whether a fixed span of game time has passed, pushing the end time back by any paused
 * interval.
 */
using UnityEngine;

//+1101 用于判断动作表现时间
public class BufferTimer {
        public float mStartTime;//开始时间
        public float mEndTime;//结束时间
        public float mCurrentTime;//当前时间
        public float mStartPauseTime;//假如暂停了的开始时间

        public BufferTimer(float _processTime)
        {
            mStartTime = Time.time;
            mCurrentTime = mStartTime;
            
            mEndTime = mStartTime + _processTime;
        }

        public void Run()
        {
            mCurrentTime = Time.time;
        }

        public void PauseTime() 
        {
            mStartPauseTime = Time.time;
        }

        public bool isTimerEnd()
        {
            // Compares against the time saved by the last Run, so it stays false until Run is
            // called, unless the span was zero or negative.
            return mCurrentTime >= mEndTime;
        }

        public void AddPauseTime() 
        {
            // Needs PauseTime first: a timer paused at 11 and resumed at 14 moves an end time of
            // 12 to 15.
            mEndTime += Time.time - mStartPauseTime;
        }
};
