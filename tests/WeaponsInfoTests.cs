using UnityEngine;
using Xunit;

public class WeaponsInfoTests
{
    [Fact]
    public void ShippedDataNamesTheBestWeaponOfEachKind()
    {
        WeaponsInfo info = Resources.Load("Data/Weapons/WeaponsInfo") as WeaponsInfo;

        Assert.Equal(new[] { "Pistol", "Rifle", "Shotgun" }, System.Array.ConvertAll(info.weapons, w => w.name));
        Assert.Equal("Shotgun", info.BestDamageWeapon.name);
        Assert.Equal("Pistol", info.BestAmmoWeapon.name);
        Assert.Equal("Rifle", info.BestMagazineWeapon.name);
        Assert.Equal("Pistol", info.BestAccuracyWeapon.name);
        Assert.Equal(2, info.IndexOf(info.BestDamageWeapon));
    }
}
