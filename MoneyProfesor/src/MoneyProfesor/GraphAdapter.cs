using System;
using System.Collections;

using BrariRen.AccountCore;
using BrariRen.AccountUtil.Actions;
using BrariRen.Data;
using BrariRen.Drawing;
using BrariRen.AccountUtil.Frequencies;

namespace MoneyProfesor
{
	/// <summary>
	/// Summary description for GraphAdapter.
	/// </summary>
	/// <remarks>
	///	At this level of dec, the adapter will only push rate changes to the statement.
	///	The actual account and actions will maintain the graph editor as their
	///	pushes data.  Data pushed from the statement to the account will not be
	///	reflected on the graph.  Statements will be read only at this level.
	///	</remarks>
	public class GraphAdapter
	{
		private			Scenario					_scenario;
		private			MappingManagerStudy			_manager;
		private			GraphEdit					_graphEdit;
		/// <summary>
		/// Holds the last object the manager reported as changed. It is cleared when an update
		/// starts and again when it ends.
		/// </summary>
		private			object						_pushedObject = null;

		/// <summary>
		/// True only while RefreshStatement is pushing actions built from the graph.
		/// </summary>
		public bool IsUpdatingStatement
		{
			get
			{
				return _isSuppressingEvents;
			}
		}
		/// <summary>
		/// Set during RefreshStatement so the change handler does not redraw the graph from data
		/// the graph itself just produced.
		/// </summary>
		private bool _isSuppressingEvents = false;
			
		public GraphAdapter( Scenario scenario, MappingManagerStudy mappingManager, GraphEdit graphEdit )
		{
			if(graphEdit == null)
				throw new ArgumentNullException("graphEdit");
			_graphEdit = graphEdit;

			if(mappingManager == null)
				throw new ArgumentNullException("mappingManager");
			// wire up the event
			_manager = mappingManager;
			_manager.MappedObjectChanged += 
				new MappedObjectChangedEventHandler(
				delegate(object sender, MappedObjectChangeEventArgs e)
				{
					_pushedObject = e.MappedObject;

					if(!_isSuppressingEvents)
					{
						// Only rate-change actions and frequencies affect the drawn steps; other
						// mapped objects never trigger a redraw.
						if(_pushedObject is Actn_InterestRateChange || _pushedObject is Frequency)
							RefreshGraph();
					}
				});
			// wire up the updating event
			_manager.Updating += new EventHandler(delegate(object sender, EventArgs e)
				{
					// we're starting the update, clear
					// the _pushedObject
					_pushedObject = null;
				});
			// wire up the updated event
			_manager.Updated += new EventHandler(delegate(object sender, EventArgs e)
				{
					// we're done pushing data, clear
					// the _pushedObject
					_pushedObject = null;
				});

			if(scenario == null)
				throw new ArgumentNullException("scenario");
			_scenario = scenario;

			_pushedObject = null;
		}

		public void RefreshGraph()
		{
			ArrayList actionList = new ArrayList();

			// get all the frequencies after the account start date
			DateTime theDate = _scenario.StartDate.Date.AddDays(-1);

			// loop through all the actions in the account
			foreach(BrariRen.AccountCore.Action anAction in _scenario.Actions)
			{
				Actn_InterestRateChange irAction = anAction as Actn_InterestRateChange;
				if(irAction != null)
				{
					// get the next date after the account start date
					DateTime resultDate = new DateTime();
					if(irAction.Frequency.NextDateAfter(theDate, ref resultDate))
						// if the frequency isn't enough to give a value after this date, then
						// ignore it because it won't be used
						actionList.Add(new DataPoint(resultDate, irAction.InterestRate));
				}
			}

			// now sort the actionlist
			actionList.Sort();

			// The list is date-sorted through DataPoint.CompareTo. Assigning it replaces the
			// graph's data, remaps the screen points and raises DataPointsChanged.
			_graphEdit.DataPoints = actionList;
		}

		public void RefreshStatement()
		{
			_isSuppressingEvents = true;
			try
			{
				// get the statement
				Statement statement = _scenario.Statement;
			
				// Every existing rate action is reset first. Actions left over when there are fewer
				// points than actions keep StartDate at MaxValue and rate 0; they are never removed.
				ArrayList irActionList = ExtractIRActions();
			
				// update the actions, and make any required ADD or REMOVE calls for the
				// account
				for(int i = 0; i < _graphEdit.DataPoints.Count; ++i)
				{
					Actn_InterestRateChange irAction = null;
					// The getter returns only points within the x-axis range, so points outside it are
					// never written to actions.
					DataPoint aDataPoint = _graphEdit.DataPoints[i] as DataPoint;

					// With 3 existing actions and 5 points, points 0 to 2 reuse those actions and
					// points 3 and 4 get new single-date actions.
					if(i >= irActionList.Count)
					{
						// create a new action
						irAction = new Actn_InterestRateChange();
						irAction.Frequency = new Freq_SingleDate(aDataPoint.dateXval);
						_scenario.Actions.Add(irAction);
					}
					else
					{
						// update the existing action
						irAction = irActionList[i] as Actn_InterestRateChange;
						// A reused action with another kind of frequency gets a single-date one, so
						// it changes the rate once, on the point's date, as drawn.
						Freq_SingleDate freq = irAction.Frequency as Freq_SingleDate;
						if(freq == null)
						{
							freq = new Freq_SingleDate(aDataPoint.dateXval);
							irAction.Frequency = freq;
						}
						freq.StartDate = aDataPoint.dateXval;
					}
                                                   
					// update the action
					irAction.Account = _scenario;
					irAction.InterestRate = aDataPoint.dblYval;
				
					// push the interest rate data
					_manager.PushData(irAction.Frequency, false);
					// The frequency is pushed before the action that uses it.
					_manager.PushData(irAction, false);
				}

				// cause any pushes on the statement
				statement.PopulateFromAccount();
			}
			finally
			{
				// also when a push throws, so later rate changes redraw the graph
				_isSuppressingEvents = false;
			}
		}

		private ArrayList ExtractIRActions()
		{
			ArrayList resultList = new ArrayList();
			// extract the account Interest Rates
			for(int i = 0; i < _scenario.Actions.Count; ++i)
			{
				Actn_InterestRateChange irAction = _scenario.Actions[i] as Actn_InterestRateChange;
				if(irAction != null)
				{
					// zero out the values in the account
					irAction.Frequency.StartDate = DateTime.MaxValue;
					irAction.InterestRate = 0.0;
					resultList.Add(irAction);
				}
			}
			return resultList;
		}
	}
}
