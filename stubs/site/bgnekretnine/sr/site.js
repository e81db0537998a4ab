// Stand-in site: the loader that fills .property-list from the page's #data template.
function load() {
  document.querySelector('.property-list').innerHTML = document.getElementById('data').innerHTML;
  document.querySelector('#loadingContainer .loading').classList.add('loader_section_loaded');
  return false;
}
addEventListener('DOMContentLoaded', load);
