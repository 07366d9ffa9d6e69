/*
 * Loads the machine catalogue from Machine.GetAll() and answers questions about it: lookup by id
 * or list position, and whether a machine is playable, active within its time window, displayable,
 * redeemed or complete. Start waits each frame until InitializationManager is ready, loads the
 * list and then attaches two handlers to PlayerManager's new-toy event; those handlers raise this
 * class's unlock, progress and collection events. A lookup that arrives before Start has run calls
 * Init itself. Player progress comes from PlayerManager and ToyManager, and time windows are
 * compared against UnbiasedTime.Instance.Now().
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MachineManager : Singleton<MachineManager> {

    /// <summary>
    /// Set by Init; the getters call Init themselves while this is false, so the list can be loaded
    /// before Start finishes.
    /// </summary>
    private bool ready=false;

    public delegate void MachineUnlocked(string machineId);
    public event MachineUnlocked OnMachineUnlocked;

    public delegate void MachineUnlockProgress(string machineId, int ownedToys, int totalNeededToys);
    public event MachineUnlockProgress OnMachineUnlockProgress;

    public delegate void MachineCollectionCompleted(string machineId);
    public event MachineCollectionCompleted OnMachineCollectionCompleted;

    private List<Machine> machines = new List<Machine>();
    /// <summary>
    /// Cursor for GetTimeLimitedMachineByIndex when it is called without an index. It advances
    /// after every returned machine and resets to 0 only when no active time-limited machine
    /// exists.
    /// </summary>
    public int lastQueriedTimeLimitedMachine=0;

    private IEnumerator Start(){
        while(!Singleton<InitializationManager>.Instance.IsReady()){
            yield return null;
        }
        Init();
        Singleton<PlayerManager>.Instance.OnNewToyUnlockedInMachine += CheckOtherMachinesIfTheyAreUnlocked;
        Singleton<PlayerManager>.Instance.OnNewToyUnlockedInMachine += CheckIfMachineIsCollectionComplete;
    }

    private void Init(){
        machines = Machine.GetAll();
        ready = true;
    }

    public bool IsReady(){
        return ready;
    }

    public Machine GetMachine(string id){
        if(!IsReady()){
            Init();
        }
        foreach (Machine m in machines) {
            if(m.id==id){
                return m;
            }
        }
        return null;
    }

    /// <summary>
    /// With includeNonDisplayable false, the index refers to the filtered, reordered list from
    /// GetAllMachines(false), so the same index can give a different machine than with true. An
    /// index at or past the end returns null.
    /// </summary>
    public Machine GetMachineByIndex(int index, bool includeNonDisplayable=true){
        if(!IsReady()){
            Init();
        }

        if(includeNonDisplayable){
            if(index<machines.Count){
                return machines[index];
            }
        }else{
            List<Machine> displayableMachines = GetAllMachines(false);
            if(index<displayableMachines.Count){
                return displayableMachines[index];
            }
        }
        return null;
    }

    /// <summary>
    /// With true this returns the loaded list itself, not a copy. With false it builds a new list
    /// of the machines that pass IsTimeLimitedMachineDisplayable, and that check is applied to
    /// every machine.
    /// </summary>
    public List<Machine> GetAllMachines(bool includeNonDisplayable = true){
        if(!IsReady()) {
            Init();
        }

        if(includeNonDisplayable){
            return machines;
        }else{
            List<Machine> valid = new List<Machine>();
            foreach (Machine item in machines) {
                    if(IsTimeLimitedMachineDisplayable(item.id)){
                        // Example, with all four machines displayable and loaded in the order A,
                        // MACHINE_0006, B, MACHINE_0008: the list becomes [A], then [0006, A],
                        // then [0006, A, B], and inserting 0008 at index 1 gives [0006, 0008, A,
                        // B].
                        if((item.id!="MACHINE_0006")&&(item.id!="MACHINE_0008")){//Hardcoded :( :( :( MiniGolf(Mini) and Anniversary(Ann) worlds always go before time limited worlds
                           valid.Add(item);
                        }else if(item.id=="MACHINE_0006"){
                           valid.Insert(0,item);
                        }else{
                            valid.Insert(1,item);
                        }
                    }
                }
            return valid;
        }
    }

    /// <summary>
    /// Returns -1 when the id is unknown or when the machine is filtered out of the requested list,
    /// because IndexOf then finds no match.
    /// </summary>
    public int GetMachineListIndex(string machineId, bool includeNonDisplayable=true){
        if(!IsReady()){
            Init();
        }

        return GetAllMachines(includeNonDisplayable).IndexOf(Singleton<MachineManager>.Instance.GetMachine(machineId));

    }

    public bool IsMachinePlayable(int index, bool includeNonDisplayable=true){
        Machine machine = GetMachineByIndex(index,includeNonDisplayable);

        if(machine!=null){
            return IsMachinePlayable(machine.id);
        }

        return false;
    }

    /// <summary>
    /// A machine is playable once the player's overall collected-toy count reaches its
    /// toysToUnlockAmount, whatever its time window. Below that count, it must be in
    /// PlayerManager's unlocked list and also be active. Example: with toysToUnlockAmount 10, 12
    /// collected toys give true; with 8, the result depends on the unlocked list and
    /// IsMachineActive.
    /// </summary>
    public bool IsMachinePlayable(string machineId){
        
       
        Machine item = Singleton<MachineManager>.Instance.GetMachine(machineId);
        int toysToUnlock=item.toysToUnlockAmount;
        int toysCollected=Singleton<PlayerManager>.Instance.GetcollectedToys().Count;

        if(toysCollected>=toysToUnlock){
            return true;
        }else{//if the machine is beign time limited active OR NOT AT ALL time limited
            return Singleton<PlayerManager>.Instance.GetAllMachinesUnlocked().IndexOf(machineId) != -1 && IsMachineActive(machineId);
        }       
    }

    public bool IsMachineTimeLimited(string machineId){
        Machine item = GetMachine(machineId);
        return item.isTimeLimited;
    }

    /// <summary>
    /// A machine without a time limit never expires. At exactly timeLimitedEndParsed, a
    /// time-limited machine already counts as expired.
    /// </summary>
    public bool IsMachineTimeExpired(string machineId){
        if(!IsMachineTimeLimited(machineId)){
            return false;
        }else{
            Machine item = Singleton<MachineManager>.Instance.GetMachine(machineId);
            DateTime end = item.timeLimitedEndParsed;
            return end <= UnbiasedTime.Instance.Now();
        }
    }

    /// <summary>
    /// This returns false once the machine has expired, so it is true only while the window is
    /// open; the start instant itself counts as started.
    /// </summary>
    public bool IsMachineTimeStarted(string machineId){
        if(!IsMachineTimeLimited(machineId)){
            return false;
        }else{//it has a start and end date
            if(IsMachineTimeExpired(machineId)){
                return false;
            }else{
                Machine item = Singleton<MachineManager>.Instance.GetMachine(machineId);
                DateTime start = item.timeLimitedStartParsed;
                return UnbiasedTime.Instance.Now() >= start;
            }
        }
    }

    /// <summary>
    /// A time-limited machine is active only inside its window, and its IsLocked flag is not
    /// consulted. Any other machine is active unless IsLocked is set.
    /// </summary>
    public bool IsMachineActive(string machineId){
        if(IsMachineTimeLimited(machineId)){
            return (IsMachineTimeStarted(machineId) && !IsMachineTimeExpired(machineId));
        }
        return !IsMachineLockedByDM(machineId);
    }

    /// <summary>
    /// GetAllMachines(false) uses this for every machine. A machine that is outside its window, or
    /// locked, still shows if the player owns at least one toy that appears in it.
    /// </summary>
    public bool IsTimeLimitedMachineDisplayable(string machineId){//true if it is active OR the player owns at least 1 toy that appears in the machine
        if((IsMachineActive(machineId)))
        {
            return true;
        }
        int ownedToys = Singleton<ToyManager>.Instance.GetOwnedToysThatAppearInTheMachine(machineId);
        return (ownedToys>0);
    }

    public bool IsMachineLockedByDM(string machineId){
        Machine item = Singleton<MachineManager>.Instance.GetMachine(machineId);
        return item.IsLocked;
    }

    public List<Machine> GetTimeLimitedMachines(bool getActiveOnly=true){
        List<Machine> result = new List<Machine>();
        foreach (Machine item in GetAllMachines()) {
            if(item.isTimeLimited){
                if((!getActiveOnly)||(getActiveOnly && IsMachineActive(item.id))){
                    result.Add(item);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// An index of -1 resumes from the cursor. Example with two active machines: default calls
    /// return the first machine (cursor 1), then the second (cursor 2), then null with the cursor
    /// left at 2. The cursor also advances when an explicit index is passed.
    /// </summary>
    public Machine GetTimeLimitedMachineByIndex(int index = -1){//automatically uses lastQueriedTimeLimitedMachine
        List<Machine> machines = GetTimeLimitedMachines();

        if((machines==null)||(machines.Count==0)){
          lastQueriedTimeLimitedMachine=0;
          return null;
        }

        if(index<0){
            index=lastQueriedTimeLimitedMachine;
        }

        if(index>=machines.Count){
          return null;
        }

        lastQueriedTimeLimitedMachine++;

        return machines[index];
    }

    /// <summary>
    /// Returns 0 as soon as it reaches a non-expired machine that is inside its window. Otherwise
    /// it returns the smallest positive number of seconds until a future start, or -1 when no start
    /// is pending. Example: with starts 100 s and 50 s away and nothing active, it returns 50.
    /// </summary>
    public double GetTotalSecondsToNextTimeLimitedWorld(){
        List<Machine> machines = GetTimeLimitedMachines(false);
        double remainingTime = -1;//-1 represents an uninitialized variable

        foreach (Machine t in machines) {
            if(IsMachineTimeExpired(t.id)){
                continue;
            }else{
                if(IsMachineActive(t.id)){
                    return 0;
                }else{
                    double currentRemainingTime = (DateTime.Parse(t.timeLimitedStart) - UnbiasedTime.Instance.Now()).TotalSeconds;
                    if(currentRemainingTime>0){
                        if((remainingTime==-1)||(currentRemainingTime<remainingTime)){
                            remainingTime = currentRemainingTime;
                        }
                    }
                }
            }
        }

        return remainingTime;
    }

    public bool IsMachinePrizeRedeemed(int index){
        Machine machine = GetMachineByIndex(index,true);

        if(machine!=null){
            return IsMachinePrizeRedeemed(machine.id);
        }
            
        return false;
    }

    public bool IsMachinePrizeRedeemed(string machineId){
        return Singleton<PlayerManager>.Instance.IsMachineUnlockedPrizeRedeemed(machineId);
    }

    public bool IsMachineDisplayable(int index){
        Machine machine = GetMachineByIndex(index,false);

        if(machine!=null){
            return IsMachineDisplayable(machine.id);
        }
            
        return false;
    }

    public bool IsMachineDisplayable(string machineId){
        return IsMachinePlayable(machineId) && IsMachinePrizeRedeemed(machineId);
    }

    public bool IsMachinePlayableButPrizeNotRedeemed(string machineId){
        return IsMachinePlayable(machineId) && !IsMachinePrizeRedeemed(machineId);
    }

    /// <summary>
    /// Raises OnMachineUnlockProgress only for a machine that needs toys, is not yet unlocked for
    /// the player, and has a MachineUnlockToast defined for the current collected-toy count; the
    /// toast is used only as this gate.
    /// </summary>
    public void NotifyMachineUnlockProgress(string machineId){

       
        Machine machine = Singleton<MachineManager>.Instance.GetMachine(machineId);
        int toysToUnlock=machine.toysToUnlockAmount;
        if(toysToUnlock<=0){//no sense in unlocking machines when they don't want to be unlocked
            return;
        }
        if(Singleton<PlayerManager>.Instance.IsMachineUnlocked(machineId)){
            return;//only notify new machines unlock progress
        }

        int toysCollected=Singleton<PlayerManager>.Instance.GetcollectedToys().Count;
        MachineUnlockToast toast = MachineUnlockToast.GetMachineUnlockToastByToys(machineId, toysCollected);
        if(toast==null){
            return;
        }
        if(OnMachineUnlockProgress!=null){
            OnMachineUnlockProgress(machineId, toysCollected, toysToUnlock);
        }
    }

    /// <summary>
    /// Handler for PlayerManager.OnNewToyUnlockedInMachine. Every machine except the one that
    /// received the toy gets a progress check, followed by a one-time unlock check.
    /// </summary>
    private void CheckOtherMachinesIfTheyAreUnlocked(string machineWithNewToysId){
        List<Machine> machines = GetAllMachines();
        foreach (Machine item in machines) {
            if(item.id!=machineWithNewToysId){
                NotifyMachineUnlockProgress(item.id);
                
                // The announcement requires an unseen notification, a playable machine that is not
                // yet in the unlocked list, and a machine without a time window. Marking the
                // notification as seen stops it from repeating. WORLD is flagged with
                // notifySpecial false, so ANY_NOTIFICATION is left as it is.
                if((!Singleton<PlayerManager>.Instance.IsMachineUnlockedNotificationSeen(item.id))&&(IsMachinePlayable(item.id))&&(!Singleton<PlayerManager>.Instance.IsMachineUnlocked(item.id))){
                    if(!IsMachineTimeLimited(item.id)){
                       if(OnMachineUnlocked!=null){
                          OnMachineUnlocked(item.id);
                       }
                       Singleton<NotificationButtonManager>.Instance.Notify(NotificationButtonManager.NotifyButtons.WORLD, false);
                       Singleton<PlayerManager>.Instance.SetMachineUnlockedNotificationSeen(item.id);
                    }
                }
            }
        }
    }



    /// <summary>
    /// The event fires only when it has subscribers, every in-machine toy is owned, and
    /// PlayerManager reports all puzzles done for the machine.
    /// </summary>
    private void CheckIfMachineIsCollectionComplete(string machineId){
        if(IsMachineCollectionCompleted(machineId)){
            if(OnMachineCollectionCompleted!=null){
                if(Singleton<PlayerManager>.Instance.AreAllPuzzleCompletedForMachine(machineId)){
                    OnMachineCollectionCompleted(machineId);
                }
            }
        }
    }

    /// <summary>
    /// Compares owned against total toy counts with &gt;=, so a machine with no toys in the chosen
    /// set counts as completed (0 &gt;= 0). With true, all of the machine's toys are counted
    /// through ToyManager; otherwise only toys that appear in the machine are counted.
    /// </summary>
    public bool IsMachineCollectionCompleted(string machineId, bool includeChecklistToys=false){
        if(includeChecklistToys){
            int ownedToys = Singleton<ToyManager>.Instance.GetOwnedToysByMachineCount(machineId);
            int machineToys = Singleton<ToyManager>.Instance.GetAllToys(machineId).Count;
            return ownedToys>=machineToys;   
        }else{
            int ownedToys = Singleton<ToyManager>.Instance.GetOwnedToysThatAppearInTheMachine(machineId);
            int machineToys = Toy.GetAllToysThatAppearInMachine(machineId).Count;
            return ownedToys>=machineToys;
        }
    }
    
    public bool IsChecklistCollectionCompleted(string machineId)
    {
        int ownedChecklistToys = Singleton<ToyManager>.Instance.GetOwnedChecklistToysThatAppearInTheMachine(machineId);
        int machineChecklistToys = Singleton<ToyManager>.Instance.GetAllChecklistToys(machineId).Count;
        return ownedChecklistToys >= machineChecklistToys;
    }

    /// <summary>
    /// Scans PlayerManager's per-machine contents for an item whose itemType is exactly "Egg". Once
    /// result is true it stays true.
    /// </summary>
    public bool IsThereAnyEggOnMachines(){
        bool result = false;
        Dictionary <string, List<ItemPlayerData>> machinesContent = Singleton<PlayerManager>.Instance.GetMachinesContent();

        foreach (KeyValuePair<string,List<ItemPlayerData>> items in machinesContent) {
            foreach (ItemPlayerData item in items.Value) {
                if(item.itemType=="Egg"){
                    result = true;
                    break;
                }
                if(result){
                    break;
                }
            }
        }
        return result;
    }

}
