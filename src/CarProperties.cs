using UnityEngine;

/*
 * The garage's car table, one record per car in garage order. The names are those of the car
 * prefabs (Resources "CarsPrefab/<name>") and of the stored keys; the coin prices and store ids are
 * the ones RALVENIXGameConstants holds. The first car is owned from the start.
 */
public class CarProperties : MonoBehaviour
{
    public static CarProperties _instance;

    public _CarProperties[] Cars;

    void Awake()
    {
        if (_instance == null)
        {
            DontDestroyOnLoad(gameObject);
            _instance = this;
            Cars = new _CarProperties[] {
                NewCar("FireTruck", 0, true, 0, null, 4, 60, Color.red),
                NewCar("Ambulance", 1, false, RALVENIXGameConstants.Ambulance_coins, RALVENIXGameConstants.IAP_Ambulance, 4, 70, Color.white),
                NewCar("Dodge_Charger_Police", 2, false, RALVENIXGameConstants.Dodge_Charger_Police_coins, RALVENIXGameConstants.IAP_Police_Car, 5, 90, Color.black),
                NewCar("GazTiger", 3, false, RALVENIXGameConstants.GazTiger_coins, RALVENIXGameConstants.IAP_Swat_Car, 6, 80, Color.grey)
            };
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    _CarProperties NewCar(string carName, int number, bool unlocked, int coins, string iapId, int health, int speed, Color mainColor)
    {
        _CarProperties car = new _CarProperties();
        car._CarName = carName;
        car._CarNumbInGarage = number;
        car._IsCarUnlocked = unlocked;
        car._UnlockByCoin = !unlocked;
        car._UnlockByIAP = !unlocked;
        car._IAP_id = iapId;
        car.CoinValue = coins;
        car._Health = health;
        car._Speed = speed;
        car._PalleteColor = new Color[] { mainColor, Color.blue, Color.yellow, Color.green };
        return car;
    }
}

[System.Serializable]
public class _CarProperties
{
    public string _CarName;
    public int _CarNumbInGarage;
    public bool _IsCarUnlocked;
    public bool _UnlockByCoin;
    public bool _UnlockByIAP;
    public string _IAP_id;
    public int CoinValue;
    public int _Health;
    public int _Speed;
    public Color[] _PalleteColor;
}
