/*
 * Tallies right and wrong answers for a play session, logs each answer with its exercise text, and
 * turns the share of right answers into a star rating. OnPlay clears everything and the answer
 * handlers add to the counts and the log. Summarize must run before GetNumberOfStars reflects the
 * session.
 */
using System.Collections.Generic;
using UnityEngine;
using Interfaces;
using GameControl;

namespace Report
{
    public class ReportController : IController 
    {
        /// <summary>
        /// Each full 20 percent of correct answers earns one star.
        /// </summary>
        private const int OneStarPercentage = 20;
        /// <summary>
        /// Log cap: once a record pushes the count past 100, the oldest is dropped, so only the
        /// latest 100 answers are kept.
        /// </summary>
        private const int maximumLogsCount = 100;

        private ReportModel _model = new ReportModel();

        public List<ReportRecord> recordList = new List<ReportRecord>();

        public void OnInitialize()
        {
        }

        public void OnTimer()
        {
        }

        public void OnRightAnswer()
        {
            _model.numberOfCorrectAnswers++;
            // ReportRecord is a struct filled field by field, with the exercise and answer strings
            // read from the exercise controller when the answer arrives.
            ReportRecord record;
            record.exercises = GameController.GetInstance().exerciseController.ExerciseString;
            record.answer = GameController.GetInstance().exerciseController.AnswerString;
            record.result = true;
            recordList.Add(record);
            if(recordList.Count > maximumLogsCount)
            {
                recordList.RemoveAt(0);
            }

        }

        public void OnWrongAnswer()
        {
            _model.numberOfWrongAnswers++;
            ReportRecord record;
            record.exercises = GameController.GetInstance().exerciseController.ExerciseString;
            record.answer = GameController.GetInstance().exerciseController.AnswerString;
            record.result = false;
            recordList.Add(record);
            if(recordList.Count > maximumLogsCount)
            {
                recordList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Resets every counter and empties the answer log at the start of each play.
        /// </summary>
        public void OnPlay()
        {
            _model.numberOfAnsweredExercises = 0;
            _model.numberOfCorrectAnswers = 0;
            _model.numberOfWrongAnswers = 0;
            _model.numberOfStars = 0;
            recordList.RemoveRange(0, recordList.Count);
        }

        public void OnNewExerciseGenerated()
        {

        }

        public void OnNewTableGenerated()
        {

        }

        public void Summarize()
        {
            _model.numberOfAnsweredExercises = _model.numberOfCorrectAnswers + _model.numberOfWrongAnswers;

            int percentage = 0;
            if(_model.numberOfAnsweredExercises != 0)
            {
              // Integer division throughout. For example, 7 right of 9 gives 700/9 = 77 percent,
              // then 77/20 = 3 stars. A perfect score gives 5 stars, and no answers give 0 percent
              // and 0 stars.
              percentage = (_model.numberOfCorrectAnswers * 100) / _model.numberOfAnsweredExercises;
            }

            _model.numberOfStars = percentage / OneStarPercentage;
        }

        public int GetNumberOfStars()
        {
            return _model.numberOfStars;
        }

        public int GetCountOfRightAnswers()
        {
            return _model.numberOfCorrectAnswers;
        }

        public int GetCountOfWrongAnswers()
        {
            return _model.numberOfWrongAnswers;
        }

        /// <summary>
        /// Computed from the counters directly, so it is current even before Summarize runs.
        /// </summary>
        public int GetCountOfTotalExercises()
        {
            return _model.numberOfCorrectAnswers + _model.numberOfWrongAnswers;
        }

        public IModel GetModel()
        {
            return _model;
        }

    }
}
