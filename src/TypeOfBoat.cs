public enum TypeOfBoat
{
	FerryShip,
	CargoShip,
	RacingBoat,
	RescueBoat,
	Roaming
}
