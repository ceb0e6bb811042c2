/*
 * Checks the WeaponsInfo queries that pick the best weapon for each stat, first against the
 * shipped asset and then against hand-built lists for ties and the empty case.
 */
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
        // IndexOf returns the weapon's array position, so Shotgun, third in the list, gives 2.
        Assert.Equal(2, info.IndexOf(info.BestDamageWeapon));
    }
}

public class WeaponsInfoRulesTests
{
    [Fact]
    public void TiesKeepTheFirstWeaponAndAnEmptyListHasNoBest()
    {
        // Two weapons with equal stats show that a tie keeps the earlier entry for every stat.
        Weapon first = new Weapon { damage = 5, ammo = 5, magazineSize = 5, inaccuracy = 1 };
        Weapon second = new Weapon { damage = 5, ammo = 5, magazineSize = 5, inaccuracy = 1 };
        WeaponsInfo info = new WeaponsInfo { weapons = new[] { first, second } };
        Assert.Same(first, info.BestDamageWeapon);
        Assert.Same(first, info.BestAmmoWeapon);
        Assert.Same(first, info.BestMagazineWeapon);
        Assert.Same(first, info.BestAccuracyWeapon);
        // A weapon that is not in the array gives -1.
        Assert.Equal(-1, info.IndexOf(new Weapon()));

        // With no weapons, the best-weapon queries checked here return null.
        info.weapons = new Weapon[0];
        Assert.Null(info.BestDamageWeapon);
        Assert.Null(info.BestAccuracyWeapon);
    }
}
