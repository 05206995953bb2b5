using System;
using System.Collections.Generic;

namespace branenor.CityAdvisor
{
    public static class SearchEngine
    {
        /// <summary>
        /// Per-transfer weight indexed by SearchMethod (0..3). It raises the selection value only,
        /// never the travel time. Any other index throws.
        /// </summary>
        public static short[] Methods=new short[] { 0, 0, 5, 10 };
        /// <summary>
        /// Keyed by line name hash; every arc whose LineNameHash is present is skipped.
        /// </summary>
        public static Dictionary<int, TransportLine> AvoidedLines = new Dictionary<int, TransportLine>();
        /// <summary>
        /// Stations where changing line is forbidden; riding through them is still allowed. Only
        /// the keys are read.
        /// </summary>
        public static Dictionary<Int16, Int16> AvoidedStations = new Dictionary<Int16,Int16>(); 

        /// <summary>
        /// Main Search Engine
        /// </summary>
        /// <param name="city">city</param>
        /// <param name="StartStation">Start station id</param>
        /// <param name="EndStation">End staiton id</param>
        /// <param name="StartTime">start time (int)(hh:mm) to minutes (ex:user select at 14:34 --> 14*60+34=874)</param>
        /// <param name="SearchMethod">fastest or cheapest</param>
        /// <param name="TotalDistance">output variable</param>
        /// <param name="TotalTime">output variable</param>
        /// <param name="ConnectingLength">output variable</param>
        /// <param name="Connectings">output variable</param>
        /// <param name="PathLength">output variable</param>
        /// <param name="Path">output variable</param>
        /// <returns>status</returns>
        public static int Search(City city, Int16 StartStation, Int16 EndStation, Int16 StartTime, Int16 SearchMethod,
                    out int TotalDistance,
                    out Int16 TotalTime,
                    out Int16 ConnectingLength,
                    out Connecting[] Connectings,
                    out Int16 PathLength,
                    out Stops[] Path)
        {
            int branchLength = 0;//branch count
            int QLength = 0;// queue count
            int TableLength = city.ArcTable.Length;//length of orginal data

            SelectionLinkedList branch = new SelectionLinkedList();//real path
            SelectionLinkedList Q = new SelectionLinkedList();//same but not real

            Int16 StartIndex = StartStation;
            Int16 PredecessorNode = -1;
            Int16 Value = 0;

            //final results
            PathLength = 0;
            Path = new Stops[255];
            UInt16 i;
            for (i = 0; i < Path.Length; i++)
                Path[i]=new Stops();

            Connectings=new Connecting[20];
            UInt16 j;
            for (j = 0; j < Connectings.Length; j++)
                Connectings[j]= default(Connecting);

            TotalDistance = 0;
            TotalTime = 0;

            Int16 i_start; // current search index
            if (!city.ArcTableHash.TryGetValue(StartIndex, out i_start))
            {
                ConnectingLength = 0;
                return -1;
            }

            //Data Preparation
            Int16 ArrivalTime = StartTime;//time to current station,temp data
            ArcTableItem tmpArc = city.ArcTable[i_start];//current arc
            ArcTableItem preArc = null;//previou selected arc
            int TimeAdd;//temp data 
            Int16 transferTime;//flag of transfer. temp data

        //main circle
            while (true)
            {
                // Duplicate candidates per station are allowed in Q, so the loop is capped: once
                // either list holds more than twice the arc count, the search gives up as if no
                // route exists.
                if (branchLength > TableLength * 2 || QLength > TableLength * 2)
                {
                    Path[0].ArcIndex = -1;
                    Path[0].Time = -1;
                    ConnectingLength = 0;
                    return -1;
                }
                //each arc
                while (tmpArc.FromStation == StartIndex)
                {
                    //remove excluded transportation methods
                    if (city.TransportModes[tmpArc.TransportID].Active == 0)
                    {
                        // All arcs leaving one station must be contiguous in ArcTable, starting at
                        // the index from ArcTableHash; the loop stops at the first arc from
                        // another station.
                        i_start++;
                        if (i_start >= TableLength)
                            break; // go search the closet Q
                        tmpArc = city.ArcTable[i_start];
                        continue;
                    }
                    // Arcs back into the start station are never worth taking.
                    if (AvoidedLines.ContainsKey(tmpArc.LineNameHash) || tmpArc.ToStation == StartStation)
                    {
                        i_start++;
                        if (i_start >= TableLength)
                            break; // go search the closet Q
                        tmpArc = city.ArcTable[i_start];
                        continue;
                    }
                
                    //major searching program ,calcuate temp data
                    TimeAdd = 0;
                    transferTime = 0;

                    TransportLine currentTransportLine = city.TransportLines[tmpArc.LineID];

                    int value_add;//value add for this arc
                    int time_add;//time add for this arc

                    // No transfer cost on the first arc; the wait for the first departure and the
                    // ride time come from inServiceTime.
                    if (PredecessorNode < 0)//first arc
                    {
                        value_add = 0;
                        time_add = 0;
                    }
                    else//consecutive arc
                    {
                        // Skip an arc that leads straight back to where the previous arc came
                        // from.
                        if (preArc.FromStation == tmpArc.ToStation)
                        //mark:no direction,remove the current path
                        {
                            i_start++;
                            if (i_start >= TableLength)
                                break; // go search the closet Q
                            tmpArc = city.ArcTable[i_start];
                            continue;
                        }

                        //a transfer for this step,preLine!=curLine
                        if (preArc.LineID != tmpArc.LineID)
                        {
                            if (AvoidedStations.ContainsKey(tmpArc.FromStation))
                            {
                                i_start++;
                                if (i_start >= TableLength)
                                    break; // go search the closet Q
                                tmpArc = city.ArcTable[i_start];
                                continue;
                            }

                            //occurance of a transfer, get transferTime
                            //transferTime=preArc.TimeForConnecting+timeadd
                            //              timeadd is the meantime for a faker or a train,timeadd is different at differnt peek hour
                            //              so timeadd depends on time

                            //generate timeadd                      
                            if (ArrivalTime < currentTransportLine.Peek1End
                                && ArrivalTime > currentTransportLine.Peek1Start)
                            {
                                // Expected wait is half the headway. The bounds are strict, so
                                // arriving exactly at Peek1Start or Peek1End uses IntervalNormal.
                                // Example: IntervalRush 8 gives 4, plus the previous arc's
                                // TimeForConnecting.
                                TimeAdd = currentTransportLine.IntervalRush / 2;
                            }
                            else if (ArrivalTime < currentTransportLine.Peek2End &&
                                ArrivalTime > currentTransportLine.Peek2Start)
                            {
                                TimeAdd = currentTransportLine.IntervalRush / 2;
                            }
                            else
                            {
                                TimeAdd = currentTransportLine.IntervalNormal / 2;
                            }
                            //generate time for the transfer
                            TimeAdd = preArc.TimeForConnecting + TimeAdd;
                            //flagforconnecting is 1,transfer only count flagforconnecting
                            transferTime = 1;
                        }

                        //value=tempTime+method weight*flagtransfer
                        value_add = TimeAdd + Methods[SearchMethod] * transferTime;
                        time_add = TimeAdd;

                    }//end if(PredecessorNode<0)
                    if (inServiceTime(ArrivalTime, currentTransportLine , ref time_add ,ref value_add, tmpArc, preArc))
                    {
                        /*then ,the precises value for selection:
                             if(faster) value=tempTime=ArrivalTime
                             if(cheaper) value=tempValue=timePerTransfer*flagTransfer
                         * but Necessarily must add ArrivalTime renturned by Twhile()
                         * so value=valueadd + ArrivalTime
                         */
                        //selection in Q
                        SelectionData tmpSelection = new SelectionData(i_start,
                            tmpArc.ToStation,
                            PredecessorNode,
                            (Int16)(Value + value_add),
                            (Int16)(ArrivalTime + time_add),
                            tmpArc.LineNameHash);
                        SelectionData t1 = Q.SearchByToStation(tmpArc.ToStation);
                        SelectionData t2 = branch.SearchByToStation(tmpArc.ToStation);


                        
                        // A station not yet settled gets the new candidate unless an existing Q
                        // entry beats it by more than 10. Example: existing 50, new 58 is queued;
                        // new 61 is dropped. Near-equal options on other lines survive until
                        // popped.
                        if (t2 == null)
                        {
                            if (t1 == null)
                            {    
                                Q.AddNode(tmpSelection);
                                QLength++;
                            }
                            else if (t1.Value >= tmpSelection.Value-10)
                            {
                                
                                    Q.AddNode(tmpSelection);
                                    QLength++;
                            }
                            else if (t1.Value > tmpSelection.Value+10)
                            {
                                t1 = tmpSelection;
                                Q.Remove(t1);
                                Q.AddNode(tmpSelection);
                                QLength++;
                            }

                        }
                        else if(t2.Value+tmpArc.TimeForConnecting+Methods[SearchMethod]>=tmpSelection.Value)
                        {
                            // Station already settled: a candidate is still queued when its value
                            // is within this arc's TimeForConnecting plus the transfer weight of
                            // the settled one, so a later arrival on another line can go on.
                            Q.AddNode(tmpSelection);
                            QLength++;
                        }

                        //comparison
                        //if(t2!=null ) some way is better than this way,omit this arc
                        //if(t1==null||t1.Value>tmpValue) this arc is better then old one,or this arrive first,then record this

                    }//end inservicetime
                    i_start++;
                    if (i_start >= TableLength)
                        break; // go search the closet Q
                    tmpArc = city.ArcTable[i_start];
            
                }//end while(tmparc.fromStation==StartIndex)

                //search closet one in Q
                SelectionData tmp = Q.PopMinValueNode();
                // Q exhausted without reaching EndStation: no route. Path[0] carries -1 markers.
                if (tmp == null)
                {
                    Path[0].ArcIndex = -1;
                    Path[0].Time = -1;
                    ConnectingLength = 0;
                    return -1;
                }

                //append the  closet one in Q into branch,delete from Q
                branch.AddLast(tmp);
                // The popped minimum is settled: it moves from Q to branch and is never reopened.
                branchLength++;

                //reach end,stop looking for another node and begin rebuilding the record
                if (tmp.ToStation == EndStation)
                {
                    //begin constructing the final data
                    SelectionData trace = tmp;//build path from end to begin in this branch
                    PathLength = 0;
                    do
                    {
                        // Path fills from the end arc back to the first arc; a journey longer than
                        // 255 arcs overruns it.
                        Path[PathLength].ArcIndex = trace.ArcIndex;
                        Path[PathLength].Time = trace.Time;
                        PathLength++;

                        trace = branch.SearchByArcIndex(trace.Predecessor);//next node;

                    }//if trace==null means no pred, so null is the end of rebuilding
                    while (trace != null);
                    // After this, Path[PathLength] is the first arc and Path[0] the arc into
                    // EndStation.
                    PathLength--;//compensate for last addition
                    break;
                }
                //to next node
                PredecessorNode = tmp.ArcIndex;
                preArc = city.ArcTable[tmp.ArcIndex];//predecessive
                StartIndex = tmp.ToStation;
                Value = tmp.Value;
                // A station with no outgoing arcs falls back to index 0, which only gives the
                // inner loop a valid arc to test.
                if(!city.ArcTableHash.TryGetValue(StartIndex, out i_start))
                    i_start = 0;
               
                tmpArc = city.ArcTable[i_start];
                // Times are absolute minutes and can pass 1440; inServiceTime folds them back.
                ArrivalTime = tmp.Time;

            }//end while(true)

            //now making the Connecting[]

            //just do it!
            Int16 cCounter = 0;//connecting counter
            // Legs are built from the first arc (Path[PathLength]) toward Path[0]. Connectings
            // holds at most 20 legs; a 21st throws.
            Connectings[cCounter].LineID = city.ArcTable[Path[PathLength].ArcIndex].LineID;
            Connectings[cCounter].StartStationID = city.ArcTable[Path[PathLength].ArcIndex].FromStation;
            Connectings[cCounter].EndStationID = city.ArcTable[Path[PathLength].ArcIndex].ToStation;
            Connectings[cCounter].Time = city.ArcTable[Path[PathLength].ArcIndex].Time;//if more than one line,sum up
            // Path times are arrivals, so arrival minus ride time gives the departure.
            Connectings[cCounter].StartTime = (Int16)(Path[PathLength].Time - Connectings[cCounter].Time);//start time

            int p1 = PathLength - 1;
            TotalDistance = city.ArcTable[Path[PathLength].ArcIndex].Distance;
            for (; p1 >= 0; p1--)
            {
                Int16 lineID = city.ArcTable[Path[p1].ArcIndex].LineID;
                Int16 previousLineID =city.ArcTable[Path[p1 + 1].ArcIndex].LineID;
                //not same line and not a transfer walk
                if (lineID != previousLineID &&
                    (city.FindLineById(lineID).NameHash !=
                     city.FindLineById(previousLineID).NameHash ||
                     city.FindLineById(previousLineID).Name != "WALK_CONNECT"))
                {
                    Int16 branchOf;
                    //fix unique name lines with the same lineid: a ride onto a branch of the
                    //previous line stays in the same leg
                    if (city.BranchedLines.TryGetValue(lineID, out branchOf) && branchOf == previousLineID)
                    {
                        Connectings[cCounter].LineID = city.ArcTable[Path[p1].ArcIndex].LineID;
                        Connectings[cCounter].EndStationID = city.ArcTable[Path[p1].ArcIndex].ToStation;
                        Connectings[cCounter].Time += city.ArcTable[Path[p1].ArcIndex].Time;//to add
                        
                        TotalDistance += city.ArcTable[Path[p1].ArcIndex].Distance;
                    }
                    else
                    {
                        cCounter++;
                        Connectings[cCounter].LineID = city.ArcTable[Path[p1].ArcIndex].LineID;
                        Connectings[cCounter].StartStationID = city.ArcTable[Path[p1].ArcIndex].FromStation;
                        Connectings[cCounter].EndStationID = city.ArcTable[Path[p1].ArcIndex].ToStation;
                        Connectings[cCounter].Time += city.ArcTable[Path[p1].ArcIndex].Time;//to add

                        TotalDistance += city.ArcTable[Path[p1].ArcIndex].Distance;
                    }
                }//if different lineID
                else//same line or transfer walk,change the end station and time
                {
                    Connectings[cCounter].EndStationID = city.ArcTable[Path[p1].ArcIndex].ToStation;
                    Connectings[cCounter].Time += city.ArcTable[Path[p1].ArcIndex].Time;//to add
                    TotalDistance += city.ArcTable[Path[p1].ArcIndex].Distance;
                }
                //get the start time of the journey
                if (Connectings[cCounter].StartTime == 0)
                {
                    Connectings[cCounter].StartTime = (Int16)(Path[p1].Time - city.ArcTable[Path[p1].ArcIndex].Time);
                }
            }
           
            // cCounter is the last leg's index; incrementing turns it into the count.
            ConnectingLength = ++cCounter;
            //modity for pathlength ,one more because the pathlength is not zero based
            PathLength++;

            // Arrival at EndStation minus the requested start, so the initial wait is included.
            TotalTime = (Int16)(Path[0].Time - StartTime);


            return 0;
        }

        //check in service time
        private static bool inServiceTime(Int16 time,TransportLine li,
            ref int timeadd,ref int valueadd,
            ArcTableItem arc,ArcTableItem predecessorArc)
        {
            //direct connection is still in service time
            if (predecessorArc!=null && predecessorArc.LineID == arc.LineID)
            {
                // Staying on the same line skips the service-hour check, so a ride already started
                // continues past LastDeparture.
                timeadd += arc.Time;
                valueadd += arc.Time;
                return true;
            }

            // Only one day is folded back; a time of 2880 or more stays out of range.
            if(time >= 1440)
                time -= 1440;

          if (li.TimeMode == 1)
            {
                

                // o is the minute the vehicle would be at the line's origin for it to reach this
                // stop at time+timeadd.
                Int32 o = time + timeadd - arc.TimeOffset;
                if (li.FirstDeparture < li.LastDeparture)
                {
                    if (o < li.FirstDeparture || o > li.LastDeparture)
                        return false;
                    else
                    {
                        timeadd += arc.Time;//departure time-current time,current time is departure time
                        valueadd += arc.Time;
                        // A negative result means the departure falls on the next day, so one day
                        // is added.
                        if (valueadd < 0) valueadd += 1440;
                        if (timeadd < 0) timeadd += 1440;
                        return true;
                    }
                
                }  
                else
                {
                    // First >= Last means service runs past midnight, so only the gap between them
                    // is closed. Example: First 300, Last 60: o 200 is rejected, o 30 and o 400
                    // pass.
                    if (o < li.FirstDeparture && o > li.LastDeparture)
                        return false;
                    else
                    {
                        timeadd += arc.Time;//departure time-current time,current time is departure time
                        valueadd += arc.Time;
                if (valueadd < 0) valueadd += 1440;
                if (timeadd < 0) timeadd += 1440;

                        return true;
                    }
                }
            }
            int i;
            for (i=0; i<li.TimeTable.Length; i++)
            {
                
                // TimeTable must be ascending, so the first entry at or after time+timeadd
                // (shifted by the stop's TimeOffset) is the next departure from this stop.
                if (time+timeadd <= li.TimeTable[i]+arc.TimeOffset) 
                {
                    
                    valueadd += li.TimeTable[i]-time+arc.TimeOffset+arc.Time;
                    // timeadd is replaced, not added to: it becomes the actual wait from arrival
                    // to departure plus the ride, while valueadd keeps whatever estimate it
                    // already held.
                    timeadd = li.TimeTable[i] - time + arc.TimeOffset + arc.Time;
                    if (valueadd < 0) valueadd += 1440;
                    if (timeadd < 0) timeadd += 1440;
                    return true;
                }
            }
          //not in service time,return closet time,pass to next day
            valueadd += li.TimeTable[0] - time+arc.TimeOffset+arc.Time;
            timeadd = li.TimeTable[0] - time + arc.TimeOffset + arc.Time;
            if (valueadd < 0) valueadd += 1440;
            if (timeadd < 0) timeadd += 1440;
            return true;
        }
    }
}
