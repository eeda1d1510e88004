/*
 * Drives the car scene, build index 1, through trigger events and the door buttons, checking which
 * objects are active and what the log says. Enter feeds a trigger enter or exit between two named
 * objects. The lock must be picked before the enter button becomes interactable, and the exit
 * button shows only once the car sits in a car stop.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class CarTests
{
    static void Enter(string zone, string other, bool enter) => Engine.Trigger(GameObject.Find(zone), GameObject.Find(other), enter);

    [Fact]
    public void OnlyThePlayerCarInACarStopShowsTheDoorButton()
    {
        Load(1);
        Enter("CarStop", "Player", true);
        Assert.False(Shown("ExitCarDoor"));
        Enter("CarStop", "Car", true);
        Assert.True(Shown("ExitCarDoor"));
        Enter("CarStop", "Car", false);
        Assert.False(Shown("ExitCarDoor"));
    }

    [Fact]
    public void PickingTheLockSpendsAPickAndUnlocksTheCar()
    {
        Load(1);
        Engine.Run(0.1f);
        Get<CarDoorButton>("LockPick").PickCarLock();
        Assert.Equal("1", Get<Text>("LockPickCount").text);
        Assert.False(Get<EnterCar>("Car").isLocked);
        Assert.Equal(1, Said("sound unlock plays"));
        Assert.True(!Shown("LockPick") && Get<Button>("EnterCarDoor").interactable);
    }

    [Fact]
    public void WithNoPicksLeftTheLockHolds()
    {
        Load(1);
        Engine.Run(0.1f);
        // Zeroing the count the game manager holds leaves no pick to spend.
        Get<GameManager>("GameManager").lockpickCount = 0;
        Get<CarDoorButton>("LockPick").PickCarLock();
        Assert.True(Get<EnterCar>("Car").isLocked);
        Assert.True(Shown("LockPick") && !Get<Button>("EnterCarDoor").interactable);
    }

    [Fact]
    public void EnteringAndLeavingTheCarSwapsPlayerAndCar()
    {
        Load(1);
        Engine.Run(0.1f);
        Get<CarDoorButton>("LockPick").PickCarLock();
        Get<CarDoorButton>("EnterCarDoor").enterexit(true);
        Assert.Equal(1, Said("sound door plays"));
        Assert.True(!Shown("Player") && !Shown("Controls") && !Shown("EnterCarDoor"));
        Assert.True(Shown("CarCamera") && Shown("VehicleControls"));
        // Get fails when Find returns nothing, so the car must first be in a car stop for
        // ExitCarDoor to be found.
        Enter("CarStop", "Car", true);
        Engine.Frame();
        Get<CarDoorButton>("ExitCarDoor").enterexit(false);
        Assert.True(Shown("Player") && Shown("Controls") && Shown("EnterCarDoor"));
        Assert.True(!Shown("CarCamera") && !Shown("VehicleControls") && !Shown("ExitCarDoor"));
    }
}
