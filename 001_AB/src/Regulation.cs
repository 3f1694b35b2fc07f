// 規定値の名前空間
// アイテム図鑑(CUIItemGalleryList, CItemGalleryPageElement)がusingで名指ししている。
// 図鑑の規定値はそれぞれのクラスの中のdefine.ItemGalleryにあり、ここから使うものはないので、名前空間だけを置く。
namespace Regulation.ItemGallery {
}

namespace Regulation.ColorPerLevel {
}
